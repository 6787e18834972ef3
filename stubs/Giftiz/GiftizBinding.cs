// Stand-in for the Giftiz plug-in: keeps the button state and prints what the service would do.
using System;

public static class GiftizBinding
{
	public enum GiftizButtonState
	{
		NotAvailable,
		NoAction,
		NeedsAction,
		AlreadyDone,
	}

	public static GiftizButtonState giftizButtonState = GiftizButtonState.NoAction;

	public static void missionComplete()
	{
		Console.WriteLine("[Giftiz] mission complete");
		giftizButtonState = GiftizButtonState.NeedsAction;
	}

	public static void buttonClicked()
	{
		Console.WriteLine("[Giftiz] button clicked");
		if(giftizButtonState == GiftizButtonState.NeedsAction)
			giftizButtonState = GiftizButtonState.AlreadyDone;
	}
}
