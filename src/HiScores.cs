using UnityEngine;

[System.Serializable]
public class HiScores : MonoBehaviour 
{
	/// <summary>
	/// Stores the score for SwarmPostScore, and as the level's best when it beats the best stored.
	/// </summary>
	public virtual void determineHighscore()
	{
		int score = ((ScoreKeeper)GetComponent("ScoreKeeper")).score;
		string bestKey = "HighScore" + SecuredPlayerPrefs.GetInt("LevelNumber", 1);
		SecuredPlayerPrefs.SetInt("score", score);
		if(score > SecuredPlayerPrefs.GetInt(bestKey, 0))
			SecuredPlayerPrefs.SetInt(bestKey, score);
		SecuredPlayerPrefs.Save();
	}
}
