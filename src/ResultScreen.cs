/*
 * Fills the result screen after a run: it shows the score, saves a new high score, and either
 * shows a rate prompt or counts toward an interstitial ad. It then loads the recording thumbnail,
 * retrying through a chain of error callbacks before showing ERROR.
 */
using UnityEngine;

public class ResultScreen : MenuScreen
{
	public static ResultScreen instance;
	
	public TextMesh textScore;
	
	public TextMesh textBest;
	
	public TextBlink blinkScore;
	
	public TextBlink blinkBest;
	
	public Material videoMaterial;
	
	public Texture videoEmpty;
	
	public TextMesh textReplay;
    /// <summary>
    /// Starts at 3, so the first result that reaches the ad branch shows an ad; after that, every
    /// fourth one does.
    /// </summary>
    public static int count = 3;
	public override void Show ()
	{
		instance = this;
		base.Show ();
		textScore.text = Game.instance.score.ToString();
		int highscore = EncryptedPlayerPrefs.GetInt("highscore", 0);
		bool updated = false;
        if (Game.instance.score > highscore)
        {
			updated = true;
            EncryptedPlayerPrefs.SetInt("highscore", Game.instance.score);
            PlayerPrefs.Save();
            blinkScore.enabled = true;
        }
		
        // show_rate holds the play count at which to prompt; -1 means never and is set when the
        // user declines.
        int rate = PlayerPrefs.GetInt("show_rate", 20);
        if (rate >= 0 && MenuManager.totalPlays >= rate)
        {
            AndroidRateUsPopUp popup = AndroidRateUsPopUp.Create("Support indie games!", "Please rate or review " + MenuManager.instance.gameName + " in the Play Store. It really helps the developers!", "https://play.google.com/store/apps/details?id=" + MenuManager.instance.droidAppId, "Rate now", "Maybe later", "Don't ask");
            popup.addEventListener("complete", (CEvent e) => 
            {
                string button = e.data.ToString();
                if (button == "DECLINED")
                {
                    PlayerPrefs.SetInt("show_rate", -1);
                }
            });
            // Spaces the prompts apart: 20 leads to the next at 50, 50 to 90, 90 to 140, and after
            // that it adds 60 each time, for example 140 to 200.
            int add = 0;
            if (rate == 20)
            {
                add = 30;
            }
            else if (rate == 50)
            {
                add = 40;
            }
            else if (rate == 90)
            {
                add = 50;
            }
            else
            {
                add = 60;
            }
            PlayerPrefs.SetInt("show_rate", MenuManager.totalPlays + add);
            PlayerPrefs.Save();
        }
        else if (!MenuManager.adsDisabled)
        {
            // Ads are counted only when no rate prompt was shown. With ads disabled the count
            // still advances, but no ad is shown.
            count++;
            if (count >= 4)
            {
				AdBuddizBinding.ShowAd();
                count = 0;
            }
        }
        else
        {
            count++;
        }
        MenuManager.totalPlays++;
		// highscore was read before the save above, so a new record shows the previous best here.
		textBest.text = highscore.ToString();
		videoMaterial.mainTexture = videoEmpty;
		videoMaterial.color = Color.black;
		textReplay.text = "REPLAY";
		Everyplay.LoadThumbnailFromFilePath(MenuManager.thumbnailPath, ThumbnailSuccess, ThumbnailError);
	}	
	public void ThumbnailSuccess(Texture2D texture)
	{
		videoMaterial.mainTexture = texture;
		videoMaterial.color = Color.white;
	}
	public void ThumbnailError(string error)
	{
		Debug.Log(error);
		// Each error handler retries with the next one in the chain, giving five load attempts in
		// all before ERROR is shown.
		Everyplay.LoadThumbnailFromFilePath(MenuManager.thumbnailPath, ThumbnailSuccess, ThumbnailError2);
	}
		public void ThumbnailError2(string error)
	{
		Debug.Log(error);
		Everyplay.LoadThumbnailFromFilePath(MenuManager.thumbnailPath, ThumbnailSuccess, ThumbnailError3);
	}
	
		public void ThumbnailError3(string error)
	{
		Debug.Log(error);
		Everyplay.LoadThumbnailFromFilePath(MenuManager.thumbnailPath, ThumbnailSuccess, ThumbnailError4);
	}
	
	public void ThumbnailError4(string error)
	{
		Debug.Log(error);
		Everyplay.LoadThumbnailFromFilePath(MenuManager.thumbnailPath, ThumbnailSuccess, ThumbnailError5);
	}
	public void ThumbnailError5(string error)
	{
		Debug.Log(error);
		textReplay.text = "ERROR";
	}
}
