/*
 * A one-shot trigger gate: the first collider of any kind to enter sets jumpEnabled on the
 * assigned car's CarScoreCalc, and every later entry is ignored.
 */
using UnityEngine;

[System.Serializable]
public class StartOfJump : MonoBehaviour 
{
	public GameObject car;
	private bool gateActive;

    public StartOfJump() // constructor
	{
		gateActive = true;
	} 
    public virtual void Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	 public virtual void OnTriggerEnter (Collider other) 
	{
		if(gateActive==false)return;
	

		
		CarScoreCalc currCarScore = ( CarScoreCalc) car.GetComponent("CarScoreCalc");
		currCarScore.jumpEnabled   = true;
		print("Starting jump...");

		gateActive = false;
	}
}
