/*
 * Moves the object by the camera position times (1 - scale): scale 0 follows the camera fully, and
 * scale 1 stays fixed in the world.
 */
using UnityEngine;

public class Parallax : BaseClass
{
	private Vector3 startPos;
	private Transform camTrans;
	public Vector2 scale;
	
	private void Start()
	{
		startPos = tc.position;
		if(camTrans == null) camTrans = Camera.main.transform;
	}
	
	private void LateUpdate()
	{
		tc.position = startPos + new Vector3(camTrans.position.x - camTrans.position.x * scale.x, camTrans.position.y - camTrans.position.y * scale.y, 0);
	}
}
