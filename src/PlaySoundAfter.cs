/*
 * Plays the assigned audio source once, the set number of seconds after start.
 */
using UnityEngine;
using System.Collections;

public class PlaySoundAfter : MonoBehaviour
{
	public AudioSource src;
	
	public float seconds;
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds(seconds);
		src.Play();
	}
}
