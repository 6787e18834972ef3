/*
 * Axis-aligned overlap test between two objects' box colliders, using each collider's centre
 * offset and size moved by its transform position. Boxes whose edges only touch count as
 * overlapping.
 */
using UnityEngine;

public static class Extensions
{
	public static bool Overlaps(this BaseClass c1, BaseClass c2)
	{
		// Transform scale and rotation are not applied, so these bounds match the collider only
		// for unrotated objects at unit scale.
		float c1left = c1.bcc2d.center.x - c1.bcc2d.size.x / 2 + c1.tc.position.x;
		float c1right = c1.bcc2d.center.x + c1.bcc2d.size.x / 2 + c1.tc.position.x;
		float c1bottom = c1.bcc2d.center.y - c1.bcc2d.size.y / 2 + c1.tc.position.y;
		float c1top = c1.bcc2d.center.y + c1.bcc2d.size.y / 2 + c1.tc.position.y;
		
		float c2left = c2.bcc2d.center.x - c2.bcc2d.size.x / 2 + c2.tc.position.x;
		float c2right = c2.bcc2d.center.x + c2.bcc2d.size.x / 2 + c2.tc.position.x;
		float c2bottom = c2.bcc2d.center.y - c2.bcc2d.size.y / 2 + c2.tc.position.y;
		float c2top = c2.bcc2d.center.y + c2.bcc2d.size.y / 2 + c2.tc.position.y;


		if(c1left <= c2right && c1right >= c2left && c1bottom <= c2top && c1top >= c2bottom)
			return true;
		
		return false;
	}
}
