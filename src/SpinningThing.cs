using UnityEngine;

public class SpinningThing : MonoBehaviour {

	public float thetaX = 500;
	public float thetaY = 500;
	public float thetaZ = 500;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rates are degrees per second on each axis, 500 by default.
		transform.Rotate(thetaX * Time.deltaTime, thetaY * Time.deltaTime, thetaZ * Time.deltaTime);
	}
}
