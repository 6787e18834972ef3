/*
 * Flies left at 5 units per second on a sine path around startY. It retires through its spawner
 * once it is 10.24 units behind the player, and it kills the player on contact.
 */
using UnityEngine;
using System.Collections;

public class Missile : Spawnable
{
	public float startY;
	private float rnd;
	private bool removing;
	public AudioSource sound;
	public ParticleEmitter particles;
	public ParticleEmitter explosion;
	
	public override void Init ()
	{
		base.Init ();
		removing = false;
		rnd = Random.Range(0, 10f);
		StartCoroutine(CoEmit());
		sound.Play();
	}
	
	private IEnumerator CoEmit()
	{
		yield return new WaitForSeconds(.1f);
		particles.emit = true;
	}
	
	public override void Retire ()
	{
		base.Retire ();
		
	}
	
	private void Update()
	{
		Vector3 pos = tc.position;
		pos.x -= Time.deltaTime * 5;
		// rnd, drawn in each Init, shifts the phase per missile; amplitude 1.5, wavelength about
		// 62.8 units of x.
		pos.y = startY + Mathf.Sin(pos.x / 10 + rnd) * 1.5f;
		tc.position = pos;
		if(!removing)
		{
			if(pos.x < MyPlayer.instance.tc.position.x - 10.24f)
			{
				particles.emit = false;
				particles.ClearParticles();
				removing = true;
				// removing makes CoRetire start only once, while Update keeps moving the missile
				// during the 0.2 second wait.
				StartCoroutine(CoRetire());
			}
		}
	}
	
	private IEnumerator CoRetire()
	{
		yield return new WaitForSeconds(.2f);
		spawner.Retire(this);
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject == MyPlayer.instance.gc || (other.gameObject == MyPlayer.instance.head.gc && !MyPlayer.instance.dead))
		{
			MyPlayer.instance.Die();
			
			explosion.gameObject.SetActive(true);
			// Unparenting keeps the explosion active after this object is deactivated below.
			explosion.transform.parent = null;
			
			gc.SetActive(false);
		}
	}
}
