/*
 * Each time the object is enabled, it moves to a random local offset with x within ±0.25, y within
 * ±0.5 and z at 0.
 */
using UnityEngine;

public class ParticlePosition : MonoBehaviour {

	// Use this for initialization
	void OnEnable () 
	{
		float randx = Random.Range (-.25f, .25f);
		float randy = Random.Range (-.5f, .5f);

		transform.localPosition = new Vector3 (randx, randy, 0);
	}
}
