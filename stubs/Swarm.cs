// Stand-in for the Swarm leaderboard and sign-in plug-in: no network. The login waits for the player's
// answer (Swarm.answer), and the leaderboards are kept in memory and printed to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Swarm
{
	static bool initialized, loggedIn, loginShown;

	public static void init(int applicationId, string applicationKey) => initialized = true;
	public static bool isInitialized() => initialized;
	public static bool isLoggedIn() => loggedIn;
	public static bool isEnabled() => true;

	public static void showLogin()
	{
		loginShown = true;
		SwarmLoginManager.Tell(1);
	}

	// The player's answer to the login: "login" (status 3), "cancel" (2), or "logout" (4) once logged in.
	public static bool answer(string answer)
	{
		if (answer == "logout" && loggedIn)
		{
			loggedIn = false;
			SwarmLoginManager.Tell(4);
			return true;
		}
		if (!loginShown || answer != "login" && answer != "cancel")
			return false;
		loginShown = false;
		loggedIn = answer == "login";
		SwarmLoginManager.Tell(loggedIn ? 3 : 2);
		return true;
	}

	public static void showLeaderboards()
	{
		Console.WriteLine("Leaderboards:" + (SwarmLeaderboard.scores.Count == 0 ? " none" : ""));
		foreach (int id in SwarmLeaderboard.scores.Keys)
			SwarmLeaderboard.showLeaderboard(id);
	}

	// Lets a test start with the plug-in as it is when the game starts.
	public static void Reset()
	{
		initialized = loggedIn = loginShown = false;
		SwarmLoginManager.listeners = null;
		SwarmLeaderboard.scores.Clear();
	}
}

public static class SwarmLoginManager
{
	internal static Action<int> listeners;
	public static void addLoginListener(Action<int> listener) => listeners += listener;
	public static void removeLoginListener(Action<int> listener) => listeners -= listener;
	internal static void Tell(int status) => listeners?.Invoke(status);
}

public static class SwarmLeaderboard
{
	internal static SortedDictionary<int, List<float>> scores = new SortedDictionary<int, List<float>>();

	public static void submitScoreAndShowLeaderboard(int leaderboardId, float score)
	{
		if (!scores.ContainsKey(leaderboardId))
			scores[leaderboardId] = new List<float>();
		scores[leaderboardId].Add(score);
		showLeaderboard(leaderboardId);
	}

	public static void showLeaderboard(int leaderboardId) =>
		Console.WriteLine("Leaderboard " + leaderboardId + ": " + string.Join(", ", scores.GetValueOrDefault(leaderboardId, new List<float>()).OrderByDescending(s => s)));
}
