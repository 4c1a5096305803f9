/*
 * Once damaging is set, it pulses a damaging trigger for a burst of up to 60 frames, toggling its
 * collider each frame, and damages any layer 9 object whose root carries a PlayController.
 */
using UnityEngine;

public class EnvironmentDamage : MonoBehaviour {

    int burstFrame;

    public float damage = 0.5f;
    bool on;

    public bool damaging;

    public GameObject steam_Damage;

	// Use this for initialization
	void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
        if (damaging && burstFrame < 60) {
            burstFrame++;
            // Flipping on every burst frame leaves the collider enabled on every other frame, and
            // the frame after the burst resets everything and clears damaging.
            on = !on;
            steam_Damage.GetComponent<Animator>().SetTrigger("damage");
        } else {
            burstFrame = 0;
            damaging = false;
            on = false;
        }

        GetComponent<Collider2D>().enabled = on;
    }

    void OnTriggerEnter2D(Collider2D collision){
        
		if (collision.gameObject.layer == 9){
            collision.transform.root.gameObject.GetComponent<PlayController>().doDamage(damage);
        }
    }
}
