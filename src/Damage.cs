using UnityEngine;

public class Damage : MonoBehaviour {

	public float damage;

	void OnCollisionEnter2D (Collision2D collision){
		// Only layer 9 is hit, and its root must carry a PlayController.
		if (collision.gameObject.layer == 9){
			collision.transform.root.gameObject.GetComponent<PlayController>().doDamage(damage);
		}
	}
}
