/*
 * Shows the fuel amount in a top-left label while showFuel is set.
 */
using UnityEngine;

[System.Serializable]
public class FuelScript : MonoBehaviour 
{
	public float fuel;
	public bool showFuel;

	public virtual void OnGUI()
	{
		if(showFuel)
			GUI.Label(new Rect(10, 50, 200, 40), "Fuel: " + fuel);
	}
}
