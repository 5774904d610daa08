using UnityEngine;

[System.Serializable]
public class HUD : MonoBehaviour 
{
	public bool showHUD;

	public virtual void OnGUI()
	{
		// The speed is the length of the car's velocity, in km/h.
		if(showHUD)
			GUI.Label(new Rect(Screen.width - 210, 10, 200, 40), "Speed: " + (int)(rigidbody.velocity.magnitude * 3.6f) + " km/h");
	}
}
