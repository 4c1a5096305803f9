/*
 * Launches a scrap piece with a random sprite and a random force, then lets a player of the
 * current match collect it. Steam scrap is pushed sideways, away from x = 0, and can be collected
 * at once. Other scrap is thrown upward, scaled by power, and gets its collectable tag and layer
 * only after two seconds. On contact, the piece is tinted by player index and flung toward that
 * player's HUD. Its collider is then switched off, the player's scrap count rises, and the piece
 * is destroyed a second later.
 */
using UnityEngine;
using System.Collections;

public class scrapScript : MonoBehaviour {
    GameObject hudHolder;
    public Sprite[] sprite;
    public float power;
    public AudioSource source;
    public AudioClip pickUpSound;
    private float startTime;
    private SpriteRenderer spriteRenderer;
    public float value;
    GameObject gameControllerObject;
    GameController controller;
    public bool steam;
    int numPlayers;
    void Awake () {
        controller = GameController.controller;
        // numPlayers is read only once at Awake, so pickups use the player count set before this
        // piece spawned.
        numPlayers = controller.numPlayers;
    }
    void Update () {
        // From one second after start, value holds the seconds elapsed past that point and is
        // written to the material until it exceeds 1. SetFloat runs before the update, so the
        // material lags one frame behind.
        if (value <= 1 && Time.time - startTime >= 1) {
            spriteRenderer.material.SetFloat ("_Value", value);
            value = Time.time - startTime - 1;
        }
    }
    IEnumerator Start () {
        startTime = Time.time;
        spriteRenderer = GetComponent<SpriteRenderer>();
        int randPart = Random.Range (0, sprite.Length); 
        float randX;
        float randY;
        Vector2 force;
        if (steam == true) {
            // Steam scrap on the right side is pushed left and on the left side pushed right, by
            // 100–300 units before the ×5 scale.
            if (transform.position.x > 0) {
                randX = Random.Range (-300, -100);
            } else {
                randX = Random.Range (100, 300);
            }
            randY = Random.Range (-100, 100);
            force = new Vector2 (randX * 5, randY * 5);
            gameObject.tag = "scrapPart";
            gameObject.layer = 11;
            source = GetComponent<AudioSource>();
        }
        else {
            randX = Random.Range (-500, 500);
            randY = Random.Range (400, 700);
            force = new Vector2 (randX * power, randY * power);        
        }
        
        GetComponent<SpriteRenderer> ().sprite = sprite[randPart]; 
        GetComponent<Rigidbody2D> ().AddForce (force);
        // Normal scrap only becomes collectable after this delay, and gets its source with its tag,
        // before any pickup reaches PlayOneShot.
        yield return new WaitForSeconds (2);
        source = GetComponent<AudioSource>();
        gameObject.tag = "scrapPart";
        gameObject.layer = 11;
    }
    void OnCollisionEnter2D(Collision2D other){
        // A pickup needs the other collider on layer 9 with a PlayController whose playerInt is
        // below numPlayers, and this piece must already carry the scrapPart tag.
        for (int player = 0; player < numPlayers; player++) {
            if (other.gameObject.layer == 9 && other.gameObject.GetComponent<PlayController>().playerInt == player && gameObject.tag == "scrapPart")
            {
                
                source.PlayOneShot(pickUpSound, 0.8f);
                
                switch (other.gameObject.GetComponent<PlayController>().playerInt) {
                    case 0:
                        spriteRenderer.color = Color.red;
                        break;
                    case 1:
                        spriteRenderer.color = Color.blue;
                        break;
                    case 2:
                        spriteRenderer.color = Color.green;
                        // With teams on, players 2 and 3 take the red and blue of players 0 and 1
                        // blended halfway to white.
                        if (controller.teams == true)
                            spriteRenderer.color = Color.Lerp(Color.red, Color.white, 0.5f);
                        break;
                    case 3:
                        spriteRenderer.color = Color.yellow;
                        if (controller.teams == true)
                            spriteRenderer.color = Color.Lerp(Color.blue, Color.white, 0.5f);
                        break;
                }
                
                // HUD tags are numbered from 1, so player index 0 looks up HUDP1.
                hudHolder = GameObject.FindGameObjectWithTag("HUDP" + (player + 1));
                Vector2 direction = hudHolder.transform.position - gameObject.transform.position;
                gameObject.GetComponent<Rigidbody2D>().AddForce(3000 * direction.normalized);
                // Switching off the collider stops further pickups of this piece while it flies
                // toward the HUD.
                gameObject.GetComponent<Collider2D>().enabled = false; 
                StartCoroutine(destroy(other.gameObject));
                if (other.gameObject != null)
                {
                    other.gameObject.GetComponent<PlayController>().increaseScrap ();   
                }
                
            }
        }   
    }
    
    IEnumerator destroy(GameObject player){
        yield return new WaitForSeconds(1f);
        Destroy(gameObject);   
    }   
}
