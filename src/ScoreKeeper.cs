/*
 * Holds the score and shows it in a top-left label while showScore is set.
 */
using UnityEngine;

[System.Serializable]
public class ScoreKeeper : MonoBehaviour 
{
	public int score;
	public bool showScore;

	public virtual void OnGUI()
	{
		if(showScore)
			GUI.Label(new Rect(10, 10, 200, 40), "Score: " + score);
	}
}
