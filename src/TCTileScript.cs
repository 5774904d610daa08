/*
 * Every frame, sets this object's TextMesh to "Purchased" when the secured pref TC is 1 and clears
 * it otherwise; Start sets the secret key first.
 */
using UnityEngine;

[System.Serializable]
public class TCTileScript : MonoBehaviour 
{

    public virtual void Start () {
		SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(SecuredPlayerPrefs.GetInt( "TC" , 0)==1)((TextMesh)GetComponent(typeof(TextMesh))).text = "Purchased";
		else ((TextMesh)GetComponent(typeof(TextMesh))).text = "";

	
	}
}
