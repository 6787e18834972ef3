/*
 * Jumps the object ahead by movement units whenever it is more than 20 units behind the camera
 * along x, or along y when vertical.
 */
using UnityEngine;

public class RepeatedObject : BaseClass 
{
	public float movement = 40;
	public Transform camTrans;
	
	public bool vertical;
	public bool disable;
	public float disableAt;
	
	private void Start()
	{
		camTrans = Camera.main.transform;
	}
	
	private void Update()
	{
		Vector3 pos = tc.position;
		if(vertical)
		{
			if(tc.position.y - camTrans.position.y < -20)
			{
				pos.y += movement;
				tc.position = pos;
				if(disable)
				{
					// Only vertical objects are disabled, checked right after each jump.
					if(tc.position.y > disableAt)
					{
						gc.SetActive(false);
					}
				}
			}
		}
		else
		{
			if(tc.position.x - camTrans.position.x < -20)
			{
				pos.x += movement;
				tc.position = pos;
			}
		}
	}
}
