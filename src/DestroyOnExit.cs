using UnityEngine;

public class DestroyOnExit : MonoBehaviour {

	void OnTriggerExit(Collider other)
	{
		// Removes only the collider component, not the exiting object.
		Destroy (other);
	}
}
