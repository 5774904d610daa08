// Stand-in for the RateMe native "rate this app" dialog plug-in: the dialog is printed to standard
// output and held open until the player's answer (RateMe.answer).
using System;

public static class RateMeListener
{
	public static event Action OnRateClickedEvent, OnRemindMeClickedEvent, OnCancelClickedEvent;

	internal static void Raise(string answer) =>
		(answer == "rate" ? OnRateClickedEvent : answer == "remind" ? OnRemindMeClickedEvent : OnCancelClickedEvent)?.Invoke();

	internal static void Reset() => OnRateClickedEvent = OnRemindMeClickedEvent = OnCancelClickedEvent = null;
}

public static class RateMe
{
	static TimeSpan remindMeDelay;
	static DateTime askAgainAt;
	static bool dialogOpen, neverAgain;

	public static void setRemindMeDelay(TimeSpan delay) => remindMeDelay = delay;

	public static void askToRate(string appId, string title, string message, string rateButton, string remindButton, string cancelButton)
	{
		if (neverAgain || DateTime.Now < askAgainAt)
			return;
		dialogOpen = true;
		Console.WriteLine("[" + appId + "] " + title + " " + message + " [" + rateButton + "] [" + remindButton + "] [" + cancelButton + "]");
	}

	// The player's answer to the open dialog: "rate", "remind" or "cancel" (don't ask again).
	public static bool answer(string answer)
	{
		if (!dialogOpen || answer != "rate" && answer != "remind" && answer != "cancel")
			return false;
		dialogOpen = false;
		neverAgain = answer != "remind";
		askAgainAt = DateTime.Now + remindMeDelay;
		RateMeListener.Raise(answer);
		return true;
	}

	// Lets a test start with the plug-in as it is when the game starts.
	public static void Reset()
	{
		dialogOpen = neverAgain = false;
		askAgainAt = DateTime.MinValue;
		RateMeListener.Reset();
	}
}
