using UnityEngine;

public class PlatformHider : BaseClass
{
	public bool hideOniOS;
	
	public bool hideOnDroid;
	
	/// <summary>
	/// Only hideOnDroid is read, and only once, on Awake.
	/// </summary>
	void Awake ()
	{
		if (hideOnDroid)
		{
			gc.SetActive(false);
		}
	}
}
