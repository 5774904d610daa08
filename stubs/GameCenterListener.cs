// Stand-in for the Game Center plug-in's listener component; the game only looks it up.
public class GameCenterListener : UnityEngine.MonoBehaviour { }
