/*
 * Holds the sound-effect mute flag, read lazily from PlayerPrefs and written back on change, and
 * pushes it to every registered Sfx. Each Sfx registers at start and immediately gets the current
 * state. The setter walks instance.list, so an instance must exist whenever muted is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class SfxManager : MonoBehaviour
{
    public static SfxManager instance = null;
    private static bool? _muted; // because menuscene can called before app delegate - cannot use static constructor
    public List<Sfx> list = new List<Sfx>();

    public static bool muted
    {
        get
        {
            if (!_muted.HasValue)
            {
                _muted = PlayerPrefs.GetInt("sfx_muted", 0) == 1 ? true : false;
            }

            return (bool)_muted;
        }
        set
        {
            PlayerPrefs.SetInt("sfx_muted", value ? 1 : 0);
            _muted = value;
            for (int i = 0; i < instance.list.Count; i++)
            {
                if (value)
                {
                    instance.list[i].Mute();
                }
                else
                {
                    instance.list[i].UnMute();
                }
            }
        }
    }
	
    void Awake()
    {
        instance = this;
    }

    public void Register(Sfx sfx)
    {
        if (muted)
        {
            sfx.Mute();
        }
        else
        {
            sfx.UnMute();
        }
        // No duplicate check is made, so registering twice adds the Sfx twice.
        list.Add(sfx);
    }

}
