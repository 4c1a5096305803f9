using UnityEngine;

public class DestroyOnExit : MonoBehaviour {

	void OnTriggerExit(Collider other)
	{
		// Destroys the object that leaves, not only its collider.
		Destroy (other.gameObject);
	}
}
