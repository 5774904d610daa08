// Stand-ins for the classes of Edy's Vehicle Physics that the game's scripts use.
using System.Linq;
using UnityEngine;

public class CamFreeView : MonoBehaviour { }

public class CarSettings : MonoBehaviour
{
	public int tractionAxle;
	public bool abs, esp, tc;
}

public class CameraControl : MonoBehaviour
{
	public int views = 3;
	int current;

	public void Next()
	{
		current = (current + 1) % views;
		Debug.Log("Camera view " + current);
	}
}

public class CarMain : MonoBehaviour
{
	public GameObject car;
	public void DisableCar() => Switch(false);
	public void EnableCar() => Switch(true);

	void Switch(bool on)
	{
		foreach (MonoBehaviour script in car.components.OfType<MonoBehaviour>())
			script.enabled = on;
	}
}
