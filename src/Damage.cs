using UnityEngine;

public class Damage : MonoBehaviour {

	public float damage;

	void OnCollisionEnter2D (Collision2D collision){
		// Only layer 9 is hit, and its root must carry a PlayController. The hit credits the
		// fighter whose hitbox this is, as startSuper credits the caster.
		if (collision.gameObject.layer == 9){
			bool KO = collision.transform.root.gameObject.GetComponent<PlayController>().doDamage(damage);
			PlayController owner = transform.root.GetComponent<PlayController>();
			if (owner != null) {
				GameController.controller.score[owner.playerInt] += damage;
				GameController.controller.damageDealt[owner.playerInt] += damage;
				if (KO) GameController.controller.KO[owner.playerInt]++;
			}
		}
	}
}
