/*
 * Holds only a flag that the jump gate turns on for jump scoring.
 */
using UnityEngine;

[System.Serializable]
public class CarScoreCalc : MonoBehaviour 
{
	public bool jumpEnabled;
}
