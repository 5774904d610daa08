/*
 * Lifts the object onto the active terrain's sampled height at startup, half a unit above the
 * surface.
 */
using UnityEngine;

[System.Serializable]
public class PalmTreeScript : MonoBehaviour 
{

    public virtual void Start () 
	{
		float theTerrainHeight = Terrain.activeTerrain.SampleHeight(transform.position) + 0.5f;
		Vector3 theNewPosition = transform.position;
		theNewPosition.y = theTerrainHeight;
		transform.position = theNewPosition;
	}
}
