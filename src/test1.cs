using UnityEngine;

[System.Serializable]
public class test1 : MonoBehaviour 
{
	public Texture icon;

    public virtual void Start () {  }
	
	// Update is called once per frame
	public virtual void Update () {  }

	
 public virtual void OnGUI()
	{
		// The button is redrawn every GUI pass at the top-left, 100 by 20, and its click result is
		// not used.
		GUI.Button(new Rect(0, 0, 100, 20), new GUIContent("Click me", icon));
	}
}
