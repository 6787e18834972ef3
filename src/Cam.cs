/*
 * Sets a fixed vertical camera height at start, then in LateUpdate keeps it 4 units ahead of the
 * player, never left of x zero.
 */
using UnityEngine;

public class Cam : BaseClass
{
	public Camera cam;
	public MyPlayer target;
	
	private void Start()
	{
		cam = camera;
		Vector3 lowerLeft = cam.ScreenToWorldPoint(new Vector2(0, 0));
		tc.position = new Vector3(0, -lowerLeft.y - 5.76f, -10);
	}
	
	private void LateUpdate()
	{
		Vector3 pos = tc.position;
		pos.x = target.tc.position.x + 4f;
		if(pos.x < 0) pos.x = 0f;
		tc.position = pos;
	}
}
