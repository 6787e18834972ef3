/*
 * Sizes every listed orthographic camera so the visible area fits between a minimum and maximum
 * size, with separate limits for portrait and landscape. FindSize chooses the limits by screen
 * shape and returns a world-space size; SizeCameras turns half its height, times scale and zoom,
 * into each camera's orthographic size. Awake sizes once and Update resizes whenever the screen
 * dimensions change. Gizmos show the portrait limits and the current result in the editor.
 */
using UnityEngine;

public class CameraSizer : MonoBehaviour 
{
	public static CameraSizer instance;
	public Camera[] cameras;
	public Vector2 minSizeLandscape;
	public Vector2 maxSizeLandscape;
	public Vector2 minSizePortrait;
	public Vector2 maxSizePortrait;
	/// <summary>
	/// Stands in for the screen resolution when the game is not playing, so gizmos and sizing can
	/// be previewed in the editor.
	/// </summary>
	public Vector2 testSize = new Vector2(640, 960);
	public float scale = 1;

	int prevScreenHeight;
	int prevScreenWidth;
	float orthoSize;

	float _zoom = 1;
	public float zoom
	{
		get
		{
			return _zoom;
		}
		set
		{
			_zoom = value;
			
			// Applies the new zoom against the orthoSize computed by the last SizeCameras call.
			for(int i = 0; i < cameras.Length; i++)
				cameras[i].orthographicSize = orthoSize * zoom;
		}
	}
	
	void OnDrawGizmos()
	{
		DrawRect(minSizePortrait, new Color(0f, 8f, 0f, 1f));
		DrawRect(maxSizePortrait, new Color(0f, 1f, 0f, 1f));
		DrawRect(FindSize(), Color.red);
	}

	void DrawRect(Vector2 size, Color c)
	{
		Gizmos.color = c;
		// Halved so the rectangle is centred on this transform; corners are then scaled and moved
		// into world space.
		size /= 2;
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, -size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(-size.x, size.y) * scale), transform.TransformPoint(new Vector3(-size.x, -size.y) * scale));
		Gizmos.DrawLine(transform.TransformPoint(new Vector3(size.x, size.y) * scale), transform.TransformPoint(new Vector3(size.x, -size.y) * scale));
	}

	Vector2 FindSize()
	{
		// A taller-than-wide screen uses the portrait limits; a square screen counts as landscape.
		Vector2 screenSize = Application.isPlaying ? new Vector2(Screen.width, Screen.height) : testSize;

		if(screenSize.x < screenSize.y)
			return FindSize(minSizePortrait, maxSizePortrait);
		else
			return FindSize(minSizeLandscape, maxSizeLandscape);
	}

	Vector2 FindSize(Vector2 min, Vector2 max)
	{	
		Vector2 screenSize = Application.isPlaying ? new Vector2(Screen.width, Screen.height) : testSize;	

		// bestFit is the smallest box with the screen's aspect that still covers min: first
		// matched to min's height, then to min's width if that came out too narrow.
		Vector2 bestFit = new Vector2(screenSize.x * (min.y / screenSize.y), min.y);
		if(bestFit.x < min.x)
			bestFit = new Vector2(min.x, screenSize.y * (min.x / screenSize.x));

		Vector2 size = bestFit;

		// When bestFit is smaller than the screen, tries the screen size itself, then half,
		// quarter and so on until it fits inside max. For example, screen 640x960 with min (320,
		// 480) and max (640, 1136) gives bestFit (320, 480), and scale 1 already fits, so the size
		// is (640, 960). Falls back to bestFit if the fitting multiple drops below min.
		if(size.y < screenSize.y)
		{
			// This local scale is separate from the public scale field.
			float scale = 1;
			while(true)
			{
				size.x = screenSize.x * scale;
				size.y = screenSize.y * scale;

				if(size.x > max.x || size.y > max.y)
					scale /= 2;
				else
				{
					if(size.x < min.x || size.y < min.y)
						size = bestFit;

					break;
				}
			}
		}
		else if(size.y > screenSize.y)
		{
			// Mirrors the branch above: doubles the screen size until it covers min, and falls
			// back to bestFit if that overshoots max. When bestFit height equals the screen
			// height, neither branch runs and bestFit is returned.
			float scale = 1;
			while(true)
			{
				size.x = screenSize.x * scale;
				size.y = screenSize.y * scale;
				
				if(size.x < min.x || size.y < min.y)
					scale *= 2;
				else
				{
					if(size.x > max.x || size.y > max.y)
						size = bestFit;
					
					break;
				}
			}
		}

		return size;
	}

	void Awake()
	{
		instance = this;
		SizeCameras();
		prevScreenWidth = Screen.width;
		prevScreenHeight = Screen.height;
	}

	void SizeCameras()
	{
		Vector2 size = FindSize();
		// Orthographic size is half the visible height, so a size of (640, 960) with scale 0.01
		// gives 4.8.
		orthoSize = (size.y / 2) * scale;

		for(int i = 0; i < cameras.Length; i++)
			cameras[i].orthographicSize = orthoSize * zoom;
	}

	void Update()
	{
		// Screen size is compared each frame, so a rotation or window resize recomputes the camera
		// size.
		if(prevScreenWidth != Screen.width || prevScreenHeight != Screen.height)
		{
			SizeCameras();
			prevScreenWidth = Screen.width;
			prevScreenHeight = Screen.height;
		}
	}
}
