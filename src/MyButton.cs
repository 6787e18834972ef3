/*
 * Drives a clickable sprite button. It swaps sprite and colour on hover, and on click it runs each
 * configured action, either through an optional ButtonHandler or through its own dispatch in
 * Execute. Awake records the normal look that hover-out and release restore. Update keeps special
 * buttons in step with outside state, such as the gift button's sprite and hiding the ad-removal
 * buttons, and lets a keyboard shortcut take the same click path. Checkbox buttons flip their
 * check object before the actions run, and the mute actions read that new state.
 */
using UnityEngine;
using glitchers.facebook;


public class MyButton : BaseClass
{
	[System.Serializable]
	public class ActionInfo
	{
		public Actions action;
		/// <summary>
		/// Extra argument for the action; GOTO passes it as the name of the screen to show.
		/// </summary>
		public string parameter;
		[HideInInspector]
		public bool ios = true, android = true, web = true;
	}
	public enum Actions
	{
		GOTO,
		PLAY,
		PAUSE,
		QUIT,
		RESUME,
		LEADERBOARDS_ACHIEVEMENTS,
		LEADERBOARDS,
		ACHIEVEMENTS,
		RATE,
		SHARE_SCORE_FB,
		SHARE_SCORE_TW,
		REMOVE_ADS,
		EVERYPLAY_OPEN,
		EVERYPLAY_VIDEO,
		MORE_GAMES,
		BACK,
		RESTORE,
		MUTE_MUSIC,
		MUTE_SFX,
		GIFT,	
	}
	/// <summary>
	/// Hover, the handler's over/out calls and Update's special cases read only the first entry, so
	/// the array must not be empty.
	/// </summary>
	public ActionInfo[] actions = new ActionInfo[1];
	private Sprite normalState;
	
    private Color normalColor = Color.white;
	
	public Sprite overState;
	
	public Color overColor = Color.white;
	
	public bool isCheckBox = false;
	
	public GameObject check;
	
	public AudioSource click;
	
	public ButtonHandler buttonHandler;
	
	public KeyCode shortcut = KeyCode.Escape;
	
	public bool useShortcut;
	
	public Sprite[] giftSprites;
	
	void Awake ()
	{
		// Captured once so that hover-out and release can restore the sprite and colour set in the
		// scene.
		normalState = sc.sprite;	
       normalColor = sc.color;
	}
	void OnEnable()
	{
		// The check is shown while the matching sound is not muted. Both mute actions drive the
		// same check object, so if both are listed, the last one wins.
		if (isCheckBox)
		{
			for (int i = 0; i < actions.Length; i++)
			{
				if (actions[i].action == Actions.MUTE_MUSIC)			
				{
					check.SetActive(!MusicManager.muted);
				}
				if (actions[i].action == Actions.MUTE_SFX)			
				{
					check.SetActive(!SfxManager.muted);
				}
			}
		}
	}
	void OnMouseOver()
	{
		if (overState != null)
			sc.sprite = overState;
        if (overColor != normalColor)
		    sc.color = overColor;
		if (buttonHandler != null)
		{
			buttonHandler.HandleOver(actions[0]);
		}
	}
	void OnMouseExit()
	{
        if (normalState != null)
		    sc.sprite = normalState;
        if (overColor != normalColor)
		    sc.color = normalColor;
		if (buttonHandler != null)
		{
			buttonHandler.HandleOut(actions[0]);
		}
	}
	void Update()
	{
		// Maps the gift state to giftSprites 0, 1 and 2, so that array needs three entries.
		// NotAvailable turns off both sc and bcc2d.
		if (actions[0].action == Actions.GIFT)
		{
			if (GiftizBinding.giftizButtonState == GiftizBinding.GiftizButtonState.NotAvailable)
			{
				sc.enabled = false;
				bcc2d.enabled = false;
			}
			else
			{
				sc.enabled = true;
				bcc2d.enabled = true;
	
				if (GiftizBinding.giftizButtonState == GiftizBinding.GiftizButtonState.NoAction)
				{
					sc.sprite = giftSprites[0];
				}
				if (GiftizBinding.giftizButtonState == GiftizBinding.GiftizButtonState.NeedsAction)
				{
					sc.sprite = giftSprites[1];
				}
				if (GiftizBinding.giftizButtonState == GiftizBinding.GiftizButtonState.AlreadyDone)
				{
					sc.sprite = giftSprites[2];
				}
			}
		}
		
        // Once ads are really disabled, the remove-ads and restore buttons deactivate their game
        // object every frame.
        if (actions[0].action == Actions.REMOVE_ADS && MenuManager.adsDisabledReal)
        {
			gc.SetActive(false);
        }
        if (actions[0].action == Actions.RESTORE && MenuManager.adsDisabledReal)
        {
            gc.SetActive(false);
        }
		
		// Outside the editor, once no press is held, any leftover over sprite or over colour is
		// reset to the normal one.
		if (!Input.GetMouseButton(0) && !Application.isEditor)
		{
			if (sc.sprite == overState && normalState != null)
				sc.sprite = normalState;
            if ((sc.color == overColor) && overColor != normalColor)
                sc.color = normalColor;
		}
		// The shortcut (Escape by default) runs the same click path as a tap.
		if (useShortcut && Input.GetKeyUp(shortcut))
		{
			OnMouseUpAsButton();
		}
	}
	void OnMouseUpAsButton()
	{
		OnMouseExit();
		// The toggle must come before the loop. MUTE_MUSIC and MUTE_SFX set muted to the inverse
		// of the new check state: for example, a visible check hidden by this click gives muted =
		// true.
		if (isCheckBox)
		{
			check.SetActive(!check.activeSelf);
		}
		for (int i = 0; i < actions.Length; i++)
		{
			// Only the android flag sets executeThis; the ios and web flags leave it unchanged.
			bool executeThis = false;
			if (actions[i].ios)
			{
			}
			if (actions[i].android)
			{
				executeThis = true;
			}
			if (actions[i].web)
			{
			}
			if (executeThis)
			{
				// A handler returning true consumes this action, so there is no click sound and no
				// Execute, but later actions in the array still run.
				if (buttonHandler != null && buttonHandler.Handle(actions[i]))
					continue;
				// The click sound plays once for each executed action.
				click.Play();
				Execute(actions[i].action, actions[i].parameter);
			}
		}
		
	}
	void Execute (Actions action, string param)
	{
		// Dispatches one action through a chain of independent checks.
		if (action == Actions.GOTO)
		{
			MenuManager.instance.ShowScreen(param);
		}
		if (action == Actions.PLAY)
		{
			Game.instance.Play();	
		}
		if (action == Actions.PAUSE)
		{
			MenuManager.instance.pauseMenu.Show();
		}
		if (action == Actions.RESUME)
		{
			MenuManager.instance.pauseMenu.Hide();
		}
		if (action == Actions.QUIT)
		{
            // Time is put back to normal speed before reloading, because PauseMenu.Show leaves it
            // near zero.
            Time.timeScale = 1;
			MenuManager.instance.Reload();
		}
		if (action == Actions.LEADERBOARDS_ACHIEVEMENTS)
		{
		}
		if (action == Actions.LEADERBOARDS)
		{
            // When not connected, this only starts the connection; the leaderboard is not shown
            // until the button is pressed again.
            if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
            {
                GooglePlayManager.instance.showLeaderBoard(MenuManager.instance.droidLeaderboard);
            }
            else
            {
                GooglePlayConnection.instance.connect();
            }
		}
		if (action == Actions.ACHIEVEMENTS)
		{
            GooglePlayManager.instance.showAchievementsUI();
		}
		if (action == Actions.RATE)
		{
			Application.OpenURL("https://play.google.com/store/apps/details?id=" + MenuManager.instance.droidAppId);
		}
		if (action == Actions.BACK)
		{
			MenuManager.instance.Back();
		}
        if (action == Actions.RESTORE)
        {
        }
		
		if (action == Actions.SHARE_SCORE_FB)
		{
			// The hashtag text is appended after a space only when it is non-empty.
			string message = "I just scored " + Game.instance.score + " in " + MenuManager.instance.gameName + (MenuManager.instance.droidHashtagsTwitter == string.Empty ? string.Empty : " " + MenuManager.instance.droidHashtagsTwitter);
			string link = "https://play.google.com/store/apps/details?id=" + MenuManager.instance.droidAppId;
		    Application.OpenURL("https://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID&display=popup&caption=" + WWW.EscapeURL(message) + "&link=" + WWW.EscapeURL(link) + "&redirect_uri=https://www.facebook.com");
		}
		if (action == Actions.SHARE_SCORE_TW)
		{
			string message = "I just scored " + Game.instance.score + " in " + MenuManager.instance.gameName + (MenuManager.instance.droidHashtagsTwitter == string.Empty ? string.Empty : " " + MenuManager.instance.droidHashtagsTwitter) + " https://play.google.com/store/apps/details?id=" + MenuManager.instance.droidAppId;
			AndroidSocialGate.StartShareIntent("", message , MenuManager.instance.droidShareTexture, "twi");		
		}
	
		if (action == Actions.REMOVE_ADS)
		{
            // Buys the first configured product.
            AndroidInAppPurchaseManager.instance.purchase(MenuManager.instance.droidProducts[0]);
		}
        if (action == Actions.MUTE_MUSIC)
        {
            MusicManager.muted = !check.activeSelf;
        }
        if (action == Actions.MUTE_SFX)
        {
            SfxManager.muted = !check.activeSelf;
        }
		if (action == Actions.EVERYPLAY_OPEN)
		{
			Everyplay.Show();
		}
        if (action == Actions.EVERYPLAY_VIDEO)
        {
            Everyplay.PlayLastRecording();
        }
		if (action == Actions.GIFT)
		{
			GiftizBinding.buttonClicked();
		}
		if (action == Actions.MORE_GAMES)
		{
			Application.OpenURL("http://dorlalia.com/more/?platform=android&game=adam");
		}
	}
	
	private void DoFBPost()
	{
		FB.Feed(string.Empty, "https://play.google.com/store/apps/details?id=" + MenuManager.instance.droidAppId, "Got Dumped", string.Empty, "I just scored " + Game.instance.score + " in " + MenuManager.instance.gameName + (MenuManager.instance.droidHashtagsTwitter == string.Empty ? string.Empty : " " + MenuManager.instance.droidHashtagsTwitter), "https://files.example/GotDumped/share.png", string.Empty, string.Empty, string.Empty, string.Empty, null, null);
	}
}
