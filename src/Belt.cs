/*
 * Pins the player's head to this belt's height while they overlap and the head isn't rising,
 * keeping MyPlayer in belt mode.
 */
using UnityEngine;

public class Belt : BaseClass
{
	private bool activated;
	
	private void Update()
	{
		if(this.Overlaps(MyPlayer.instance.head))
		{
			if(MyPlayer.instance.headDelta <= 0 || MyPlayer.instance.beltMode)
			{
				MyPlayer.instance.beltY = tc.position.y + .35f;
				if(MyPlayer.instance.head.tc.position.y > tc.position.y)
				{
					MyPlayer.instance.head.tc.position = new Vector3(MyPlayer.instance.head.tc.position.x, MyPlayer.instance.beltY, MyPlayer.instance.head.tc.position.z);
				}
				activated = true;
				MyPlayer.instance.beltMode = true;
				MyPlayer.instance.deactivateBelt = 0;
			}
		}
		else
		{
			if(activated)
			{
				activated = false;
				// MyPlayer.FixedUpdate counts this down and clears beltMode two physics steps
				// after the head leaves.
				MyPlayer.instance.deactivateBelt = 2;
			}
		}
	}
}
