/*
 * Moves the player right at a speed that eases toward 9. Lower-screen touches lengthen or shorten
 * the neck, which places the head above the body, either freely on the ground or pinned to a belt
 * height. Each crossed 1.28-unit column spawns a row ahead, and every fourth column scores a
 * point. Belt writes beltMode, beltY and deactivateBelt; Die switches Update to a collapse
 * animation.
 */
using UnityEngine;
using System.Collections;

public class MyPlayer : ButtonHandler
{
	public float speed = 6;
	public BaseClass head;
	public BaseClass neck;
	private float length;
	private float targetLength;
	
	public static MyPlayer instance;
	
	public float headDelta;
	public bool beltMode;
	public float beltY;
	public int deactivateBelt;
	
	private float gridX;
	public Row prevRow;
	private Row row;
	
	private void Awake()
	{
		instance = this;
		// Column index in 1.28-unit cells, compared each frame with the new column to know how
		// many rows to spawn.
		gridX = (int)Mathf.Floor(tc.position.x / 1.28f);
	}
	
	private IEnumerator Start()
	{
		while(!Game.instance.running)
		{
			yield return 0;
		}
		yield return new WaitForSeconds(5);
	}
	
	public bool dead;
	public Sprite headDead;
	public AudioSource xplode;
	public AudioSource up;
	public AudioSource down;
	
	private void Update()
	{
		if(dead)
		{
			tc.position = Vector3.Lerp(tc.position, new Vector3(tc.position.x, .12f, tc.position.z), Time.deltaTime * 8f);
			
			head.tc.localPosition = Vector3.Lerp(head.tc.localPosition, new Vector3(1.4f, 1f, 0), Time.deltaTime * 6f);
			
			float angleZ = head.tc.eulerAngles.z;
			while(angleZ > 0) angleZ -= 360;
			head.tc.eulerAngles = Vector3.Lerp(new Vector3(0, 0, angleZ), new Vector3(0, 0, -80), Time.deltaTime * 6f);
			
			angleZ = tc.eulerAngles.z;
			while(angleZ > 0) angleZ -= 360;
			tc.eulerAngles = Vector3.Lerp(new Vector3(0, 0, angleZ), new Vector3(0, 0, -10), Time.deltaTime * 6f);
			
			neck.gc.SetActive(false);
			return;
		}
		float prevY = head.tc.position.y;
		
		Vector3 pos = tc.position;
		
		pos.x += Time.deltaTime * speed;
		if(Game.instance.testPart != 0) speed = 9f;
		tc.position = pos;
		
		if(!Game.instance.running)
		{
			// Before the run starts, gridX follows the position, so no backlog of rows spawns when
			// it begins.
			gridX = (int)Mathf.Floor(pos.x / 1.28f);
			return;
		}
		// Easing slows as speed rises: the lerp factor drops from deltaTime/20 below 7 to
		// deltaTime/30 between 8 and 9, and at 9 or more speed is left unchanged.
		if(speed < 7)
			speed = Mathf.Lerp(speed, 9f, Time.deltaTime / 20);
		else if(speed < 8)
			speed = Mathf.Lerp(speed, 9f, Time.deltaTime / 25);
		else if(speed < 9)
			speed = Mathf.Lerp(speed, 9f, Time.deltaTime / 30);
		
		if(!inputStart && Input.GetMouseButtonDown(0))
		{
			inputStart = true;
		}

		// Only single touches on the lower half count. Lower-left grows targetLength and
		// lower-right shrinks it, at 15 per second. Each sound starts once per press, unless the
		// neck is already at that limit.
		if(inputStart && Input.GetMouseButton(0) && Input.touchCount <= 1)
		{
			if(Input.mousePosition.y <= Screen.height / 2f)
			{
				if(Input.mousePosition.x <= Screen.width / 2f)
				{
					if(!leftWasDown && !maxedUp) up.Play();
					btnUp.sc.color = new Color(179f/256, 83f/256, 35f/256, 1f);
					btnDown.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);
					if(rightWasDown) down.Stop();
					rightWasDown = false;
					leftWasDown = true;
					targetLength += Time.deltaTime * 15;
				}
				else
				{
					if(!rightWasDown && !maxedDown) down.Play();
					btnDown.sc.color = new Color(179f/256, 83f/256, 35f/256, 1f);
					btnUp.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);
					if(leftWasDown) up.Stop();
					rightWasDown = true;
					leftWasDown = false;
					targetLength -= Time.deltaTime * 15;
				}
			}
			else
			{
				if(rightWasDown) down.Stop();
				if(leftWasDown) up.Stop();
				rightWasDown = false;
				leftWasDown = false;
				btnDown.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);
				btnUp.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);
			}
		}
		else
		{
			if(rightWasDown) down.Stop();
			if(leftWasDown) up.Stop();
			rightWasDown = false;
			leftWasDown = false;
			btnDown.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);
			btnUp.sc.color = new Color(227f/256, 106f/256, 35f/256, 1f);

		}
		
		// targetLength is clamped to [0, 8], and the maxed flags suppress the press sound at
		// either end.
		if(targetLength <= 0)
		{
			maxedDown = true;
			targetLength = 0;
		}
		else
			maxedDown = false;
		if(targetLength >= 8)
		{
			maxedUp = true;
			targetLength = 8;
		}
		else
			maxedUp = false;
		length = Mathf.Lerp(length, targetLength, Time.deltaTime * 10);
		if(beltMode)
		{
			if(length < .5f)
			{
				maxedDown = true;
				length = .5f;
			}
			else
				maxedDown = false;
			head.tc.position = Vector3.Lerp(head.tc.position, new Vector3(head.tc.position.x, beltY, head.tc.position.z), Time.deltaTime * 20f);
			Vector3 headNewPos = head.tc.position;
			// The body hangs below the belted head; if that would put it under ground height 0.12,
			// the body is held there and the head is raised instead.
			tc.position = headNewPos - new Vector3(0, length + 2f, 0);
			if(tc.position.y < .12f)
			{
				tc.position = new Vector3(tc.position.x, .12f, tc.position.z);
				head.tc.position = tc.position + new Vector3(0, length + 2f, 0);
			}
			else
			{
				head.tc.position = headNewPos;
			}
		}
		else
		{
			tc.position = Vector3.Lerp(tc.position, new Vector3(tc.position.x, .12f, tc.position.z), Time.deltaTime * 8f);
			head.tc.position = tc.position + new Vector3(0, length + 2f, 0);
		}
		// The neck is 16 units at length 0; e.g. length 2 gives (100 + 16) / 16 = 7.25.
		neck.tc.localScale = new Vector3(1, (length * 50 + 16) / 16, 1);
		
		headDelta = head.tc.position.y - prevY;

		int newGridX = (int)Mathf.Floor(pos.x / 1.28f);
		// One row per crossed column, so a long frame still spawns every missed row; e.g. gridX 10
		// to 12 spawns columns 10 and 11 at col * 1.28 + 15.36.
		for(int i = 0; i < newGridX - gridX; i++)
		{
			row = Game.instance.rowSpawner.Spawn<Row>();
			row.tc.position = new Vector3((gridX + i) * 1.28f + 10.24f + 5.12f, 0, 0);
			row.Setup();
			prevRow = row;
			scoreCounter++;
			if(scoreCounter>=4){
				Game.instance.score++;
				scoreCounter=0;
			}
		}
		gridX = newGridX;
	}
	
	private void FixedUpdate()
	{
		// Counts physics steps after the head leaves a belt; a new belt overlap resets it to 0, so
		// beltMode stays on.
		if(deactivateBelt > 0)
		{
			deactivateBelt--;
			if(deactivateBelt == 0)
			{
				beltMode = false;
			}
		}
	}

	public bool firstBelt = true;
	
	private bool leftWasDown;
	private bool rightWasDown;

	private int scoreCounter;
	
	private bool maxedUp;
	private bool maxedDown;
	
	private bool inputStart;
	
	public BaseClass btnUp;
	public BaseClass btnDown;
	
	public void Die()
	{
		// The guard makes simultaneous hits, such as head and body, end the game only once.
		if(dead) return;
		dead = true;
		rb2d.isKinematic = true;
		
		head.sc.sprite = headDead;
		
		Game.instance.GameOver();
		xplode.Play();
	}
}
