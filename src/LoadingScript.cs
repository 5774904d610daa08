/*
 * Draws a Continue button that loads the "Main" scene when mainLoader is set, otherwise
 * "Track{level}Scene" (level 3 gives "Track3Scene"), then unloads unused assets.
 */
using UnityEngine;

[System.Serializable]
public class LoadingScript : MonoBehaviour{

    public int level;
    public bool mainLoader;

    // Use this for initialization
    public virtual void Start (){
	
    }

    public virtual void OnGUI () {
        if (GUI.Button(new Rect(Screen.width/2 ,Screen.height/2 ,100,100 ),"Continue" )){
            if (mainLoader)
                Application.LoadLevel("Main");
            else
                Application.LoadLevel("Track" + level.ToString() + "Scene");
		
            Resources.UnloadUnusedAssets();
        }
    }
}
