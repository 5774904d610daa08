using UnityEngine;

[System.Serializable]
public class MainScript : MonoBehaviour 
{
	public bool showWindowMainMenu = true;

	public virtual void OnGUI()
	{
		if(showWindowMainMenu == false) return;

		// Info opens the credits, which hand the menu back with their Ok.
		if (GUI.Button(new Rect(Screen.width/2 - 70, Screen.height/2 - 45, 140, 90), "Info"))
		{
			showWindowMainMenu = false;
			((InfoScript)GetComponent("InfoScript")).enabled = true;
		}
	}
}
