/*
 * Each frame this component pins its object to one edge or corner of the screen as seen by a
 * camera. It eases a pixel offset toward a target offset, converts the chosen screen point plus
 * that offset to a world position, and moves the object there while keeping its own depth. It
 * needs a camera, which falls back to the main camera when none is assigned.
 */
using UnityEngine;

public class Anchor : BaseClass 
{
	public enum Position
	{
		TOP,
		LEFT,
		BOTTOM,
		RIGHT,
		TOP_LEFT,
		TOP_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_RIGHT
	}
	public Position position;
	public Vector3 offset;
	public Vector3 offsetTo;
	public Camera cam;

	void Start()
	{
		if(cam == null)
			cam = Camera.main;
	}

	void OnEnable()
	{
		if(cam == null)
			cam = Camera.main;
	
		// OnEnable runs before Start, so the camera fallback is repeated here before the immediate
		// LateUpdate call places the object on its first enabled frame.
		LateUpdate();
	}

	public void LateUpdate()
	{                                  
		// Moves offset a fraction of the way to offsetTo each frame: at 60 fps about 1/6 of the
		// remaining gap, so changing offsetTo slides the object instead of jumping.
		offset = Vector3.Lerp(offset, offsetTo, Time.deltaTime * 10);
		Vector2 screenPosition = Vector2.zero;

		if(position == Position.TOP || position == Position.TOP_LEFT || position == Position.TOP_RIGHT)
			screenPosition.y = Screen.height;
		if(position == Position.LEFT || position == Position.RIGHT)
			screenPosition.y = Screen.height / 2f;
		if(position == Position.BOTTOM || position == Position.BOTTOM_LEFT || position == Position.BOTTOM_RIGHT)
			screenPosition.y = 0;
		if(position == Position.LEFT || position == Position.TOP_LEFT || position == Position.BOTTOM_LEFT)
			screenPosition.x = 0;
		if(position == Position.RIGHT || position == Position.TOP_RIGHT || position == Position.BOTTOM_RIGHT)
			screenPosition.x = Screen.width;
		if(position == Position.TOP || position == Position.BOTTOM)
			screenPosition.x = Screen.width / 2f;

		// Screen coordinates are pixels from the bottom-left, so TOP_RIGHT on a 1280x720 screen
		// gives (1280, 720); only the x and y of offset are used, also as pixels.
		Vector3 worldPosition = cam.ScreenToWorldPoint(screenPosition + (Vector2)offset);
		worldPosition.z = tc.position.z;
		tc.position = worldPosition;
	}
}
