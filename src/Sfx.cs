/*
 * Registers with SfxManager at start. Mute saves any nonzero volume and zeroes it; UnMute restores
 * the saved volume.
 */
using UnityEngine;

public class Sfx : BaseClass
{
	private float volume;
	
	void Start ()
	{
		SfxManager.instance.Register(this);
	}

	public void Mute ()
	{
		if (audio.volume != 0)
		{
			volume = audio.volume;
			audio.volume = 0;
		}
	}
	public void UnMute ()
	{
		if (audio.volume == 0)
		{
			audio.volume = volume;
		}
	}
}
