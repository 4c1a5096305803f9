/*
 * On enable and every frame, sets the local x scale to 1 divided by the product of the root's x
 * scale and the x scale of the root's last child.
 */
using UnityEngine;

public class ParticleRotation : MonoBehaviour {

	public float rotationValue = -1;
	// Use this for initialization
	void OnEnable () 
	{


		float scaler = rotationValue;

		rotationValue = transform.root.localScale.x;

		// Each pass overwrites scaler, so only the last child counts; a root of 2 and a last child
		// of 0.5 give 1/(0.5*2) = 1.
		foreach(Transform child in transform.root)
		{
			print ("child");
			scaler = child.localScale.x * rotationValue;
			scaler = 1 / scaler;
		}

		transform.localScale = new Vector3 (scaler, 1, 1);




	}
	
	// Update is called once per frame
	void Update () 
	{

		float scaler = rotationValue;
		
		rotationValue = transform.root.localScale.x;
		
		foreach(Transform child in transform.root)
		{
			print ("child");
			scaler = child.localScale.x * rotationValue;
			scaler = 1 / scaler;
		}
		
		transform.localScale = new Vector3 (scaler, 1, 1);
	}
}
