using UnityEngine;

[System.Serializable]
public class LevelTileScript : MonoBehaviour {
	
	int highestLevel;	

	// Use this for initialization
	void Start () {
	SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
	highestLevel = SecuredPlayerPrefs.GetInt("HighestLevel",1);
	}
	
	// Update is called once per frame
	void Update () {
	// The parent's name must be a whole number, because int.Parse throws otherwise.
	int thisLevel = int.Parse(transform.parent.name);
		// HighestLevel is read only in Start, so the tile changes only after the scene reloads.
		if(thisLevel > highestLevel)
			GetComponent<TextMesh>().text = "LOCKED";
		else
			GetComponent<TextMesh>().text = "";
	}
}
