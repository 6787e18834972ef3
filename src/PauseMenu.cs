/*
 * Pauses by slowing time to near zero and showing the menu. It then plays the animator state named
 * after this object at a compensating speed; Hide undoes each step.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : BaseClass
{
	public int clip;
	
	public GameObject btnPause;
	
	void Awake ()
	{
		clip = Animator.StringToHash(name);
	}
	public void Show()
	{
        Time.timeScale = 0.00001F;
		gc.SetActive(true);
		StartCoroutine(SetAnimSpeed());
		btnPause.SetActive(false);
		Everyplay.PauseRecording();
	}
	private IEnumerator SetAnimSpeed ()
	{
		yield return 0;
		if (anim != null)
		{
			// At a timeScale of 0.00001 this gives a speed of 100000, so the animation plays at
			// normal real-time pace.
			anim.speed = 1 / Time.timeScale;
			anim.Play(clip);
		}
	}
	public void Hide()
	{
        Time.timeScale = 1;
		gc.SetActive(false);
		btnPause.SetActive(true);
		if (anim != null)
			anim.speed = 1;
		Everyplay.ResumeRecording();
	}
}
