/*
 * Kills the player when the body or head enters this trigger.
 */
using UnityEngine;

public class Block : BaseClass
{
	private void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject == MyPlayer.instance.gc || other.gameObject == MyPlayer.instance.head.gc)
		{
			MyPlayer.instance.Die();
		}
	}
}
