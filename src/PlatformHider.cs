using UnityEngine;

public class PlatformHider : BaseClass
{
	public bool hideOniOS;
	
	public bool hideOnDroid;
	
	/// <summary>
	/// Read only once, on Awake.
	/// </summary>
	void Awake ()
	{
		if ((hideOnDroid && Application.platform == RuntimePlatform.Android) || (hideOniOS && Application.platform == RuntimePlatform.IPhonePlayer))
		{
			gc.SetActive(false);
		}
	}
}
