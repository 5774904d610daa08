/*
 * Holds a car's camera settings and, on Start, picks the first fixed camera and stores the
 * driver-front view's local rotation.
 */
using UnityEngine;

[System.Serializable]
public class CarCameras : MonoBehaviour {
	public bool showFixedCams;
	public int startupFixedCam = 0;
	public Transform CameraLookAtPoint;
	public Transform DriverFront;
	public float viewDistance=10f;
	public float viewHeight=3.5f;
	public float viewDamping=3;	
	public float viewMinDistance=3.8f;
	public float viewMinHeight;
	private int m_currentFixedCam = 0;
	private Vector3 m_DriverViewAngles;
	public virtual Vector3 getDriverViewAngles() {
		return m_DriverViewAngles;
	}
	public virtual void Start () {
		m_currentFixedCam = startupFixedCam;
		if(DriverFront)
		{
			CamFreeView camFreeView = (CamFreeView)DriverFront.GetComponent(typeof(CamFreeView));
			if(camFreeView) camFreeView.enabled=false;
			// Stays zero when DriverFront is unset; other code reads it back through
			// getDriverViewAngles.
			m_DriverViewAngles = DriverFront.localEulerAngles;
		}
	}
}
