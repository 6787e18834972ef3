// Stand-in for the Facebook plug-in: Init loads the platform's loader through the component factory
// and calls back once the loader has handed over its implementation; Feed prints the post.
using System;
using UnityEngine;

namespace glitchers.facebook { }

namespace Facebook
{
	public interface IFacebook { }

	public class IOSFacebook : MonoBehaviour, IFacebook { }

	public static class FBComponentFactory
	{
		static GameObject holder;

		// Adds T to one hidden object that is kept over scene loads.
		public static T GetComponent<T>() where T : MonoBehaviour, new()
		{
			if(holder == null || holder.destroyed)
			{
				holder = new GameObject("FacebookHolder");
				UnityEngine.Object.DontDestroyOnLoad(holder);
			}
			return holder.AddComponent<T>();
		}
	}
}

public static class FB
{
	static Action onInit;
	public static Facebook.IFacebook facebook { get; private set; }

	public static void Init(Action onInitComplete)
	{
		Console.WriteLine("[Facebook] init");
		onInit = onInitComplete;
		Facebook.FBComponentFactory.GetComponent<Facebook.IOSFacebookLoader>();
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, object properties, Action<string> callback)
	{
		Console.WriteLine("[Facebook] feed " + linkName + ": " + linkDescription + " " + link);
	}

	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract Facebook.IFacebook fb { get; }

		void Start()
		{
			facebook = fb;
			Console.WriteLine("[Facebook] initialised");
			if(onInit != null)
				onInit();
		}
	}
}
