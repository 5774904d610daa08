/*
 * Shows a "LEVEL n" label that slides in from the right screen edge by 20 pixels per OnGUI call,
 * pauses, then slides back out. The number comes from the SecuredPlayerPrefs key "LevelNumber" and
 * defaults to 1.
 */
using UnityEngine;

[System.Serializable]
public class LevelBanner : MonoBehaviour{

    public GUISkin guiskin;
    public GUIStyle MesgTextStyle;
    public GUIStyle MesgShadowTextStyle;
    private bool showBanner;
    private float bannerLeft;
    private int levelNumber;

    // Use this for initialization
    public virtual void Start (){
	    SecuredPlayerPrefs.SetSecretKey("YOUR_SECRET_KEY");
        bannerLeft = Screen.width;
        showBanner = true;
        levelNumber = SecuredPlayerPrefs.GetInt("LevelNumber", 1);
    }
	
    public virtual void OnGUI () {
        // Once hidden and slid back to the right edge, nothing more is drawn.
        if (bannerLeft >= Screen.width && !showBanner) return;
	
        GUI.skin = guiskin;
	
        if (showBanner){
            // When the left edge reaches 0 or below, HideShowBanner is scheduled for 3 seconds
            // later, which starts the slide back.
            if (bannerLeft > 0)
                bannerLeft -= 20;
            else
                Invoke ("HideShowBanner", 3);
        }
        else {
            if (bannerLeft < Screen.width)
                bannerLeft += 20;
        }
        // The shadow is drawn first, 2 pixels down and right, so the main label lands on top of
        // it.
        GUI.Label(new Rect(bannerLeft + 2, Screen.height/3 + 2, Screen.width, 70), "LEVEL " + levelNumber, MesgShadowTextStyle);
        GUI.Label(new Rect(bannerLeft, Screen.height/3, Screen.width, 70), "LEVEL " + levelNumber, MesgTextStyle);	
    }
	
    public virtual void HideShowBanner() { showBanner = false; }
}
