// Stand-in for the Android native plug-in (Google Play games, billing, rate dialog, sharing, AdMob
// banner): prints what the device or service would do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
	public string name;
	public object data;
}

public class EventDispatcher
{
	Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

	public void addEventListener(string name, Action<CEvent> handler)
	{
		if(!listeners.ContainsKey(name))
			listeners[name] = new List<Action<CEvent>>();
		listeners[name].Add(handler);
	}

	public void dispatch(string name, object data)
	{
		if(!listeners.ContainsKey(name))
			return;
		foreach(Action<CEvent> handler in listeners[name].ToArray())
			handler(new CEvent { name = name, data = data });
	}
}

public class SA_Singleton<T> : EventDispatcher where T : new()
{
	static T _instance;
	public static T instance
	{
		get
		{
			if(_instance == null)
				_instance = new T();
			return _instance;
		}
	}
}

public enum GPConnectionState
{
	STATE_DISCONNECTED,
	STATE_CONNECTED,
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

	public void connect()
	{
		Console.WriteLine("[GooglePlay] connect");
		state = GPConnectionState.STATE_CONNECTED;
		dispatch("player_connected", null);
	}
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public void submitScore(string leaderboardId, int score) { Console.WriteLine("[GooglePlay] submitScore " + leaderboardId + " " + score); }
	public void reportAchievement(string achievementId) { Console.WriteLine("[GooglePlay] reportAchievement " + achievementId); }
	public void showLeaderBoard(string leaderboardId) { Console.WriteLine("[GooglePlay] showLeaderBoard " + leaderboardId); }
	public void showAchievementsUI() { Console.WriteLine("[GooglePlay] showAchievementsUI"); }
}

public class BillingResult
{
	public bool isSuccess;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	// The store answers unpaid; only a test's own call may set this.
	public static bool paidByTest;

	public void loadStore() { Console.WriteLine("[Billing] load store"); }

	public void purchase(string productId)
	{
		Console.WriteLine("[Billing] purchase " + productId + (paidByTest ? ": paid" : ": not paid"));
		dispatch("on_product_purchased", new BillingResult { isSuccess = paidByTest });
	}
}

// The dialog stays open until the host answers it with RATED, REMIND or DECLINED.
public class AndroidRateUsPopUp : EventDispatcher
{
	public static AndroidRateUsPopUp open;

	public static AndroidRateUsPopUp Create(string title, string message, string url, string yes, string later, string no)
	{
		Console.WriteLine("[Dialog] " + title + " / " + message + " [" + yes + "] [" + later + "] [" + no + "]");
		open = new AndroidRateUsPopUp();
		return open;
	}

	public void Answer(string button)
	{
		open = null;
		Console.WriteLine("[Dialog] answered " + button);
		dispatch("complete", button);
	}
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, Texture2D texture, string packageFilter)
	{
		Console.WriteLine("[Share] " + packageFilter + ": " + message);
	}
}

// Loaded, and shown, once it is created for an ad unit.
public class GoogleMobileAdBanner
{
	public bool IsLoaded { get; private set; }

	public GoogleMobileAdBanner(string adUnitId)
	{
		IsLoaded = true;
		Console.WriteLine("[AdMob] banner " + adUnitId + " loaded and shown");
	}

	public void Show() { Console.WriteLine("[AdMob] show banner"); }
	public void Hide() { Console.WriteLine("[AdMob] hide banner"); }
}
