/*
 * Shows one on-screen button that opens a RateMe dialog and logs which of its three buttons the
 * user picks, through handlers subscribed to RateMeListener events in Start and removed in
 * OnDestroy; Start also sets the remind-me delay.
 */
using UnityEngine;

public class RateMeScript : MonoBehaviour 
{
	private static string APP_ID = "com.example.app";
	
	void Start()
	{
		// Handlers are added on every Start and removed in OnDestroy, so a reload logs each click once.
		RateMeListener.OnRateClickedEvent += OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent += OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent += OnCancelClicked;
		// Remind Me Later waits 30 seconds: the TimeSpan arguments are days, hours, minutes and
		// seconds.
		RateMe.setRemindMeDelay( new System.TimeSpan( 0, 0, 0, 30 ) );
	}
	
	void OnGUI() 
	{
		if (GUI.Button(new Rect(10, 10, 200, 200), "Ask the user to rate")) 
		{
			RateMe.askToRate( APP_ID, "Rate this app!", "If you enjoy it, rate it!", "Rate", "Remind Me Later", "Don't ask again" );
		}
	}
	
	void OnDestroy()
	{
		RateMeListener.OnRateClickedEvent -= OnRateClicked;
		RateMeListener.OnRemindMeClickedEvent -= OnRemindMeClicked;
		RateMeListener.OnCancelClickedEvent -= OnCancelClicked;
	}
	
	void OnRateClicked()
	{
		Debug.Log( "RateMePluginExample - Rate button clicked" );
	}
	
	void OnRemindMeClicked()
	{
		Debug.Log( "RateMePluginExample - RemindMe button clicked" );
	}
	
	void OnCancelClicked()
	{
		Debug.Log( "RateMePluginExample - Cancel button clicked" );
	}
}
