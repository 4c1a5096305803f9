/*
 * Scrolls the credits text upward at 50 units per second and slides both border textures over
 * time. After 33 seconds the scene named by level loads; B from any of players 1–4 returns to the
 * menu scene at once.
 */
using UnityEngine;
using System.Collections;

public class Credits : MonoBehaviour {

    public GameObject textObj;
    public string level;
    private bool scroll = false;
    public GameObject leftBorder;
    public GameObject rightBorder;
    int speed = 50;
    float borderSpeed = -0.6f;
    void Update () {
        textObj.transform.Translate(Vector3.up * Time.deltaTime * speed); 
        leftBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (Time.time * borderSpeed, 0);
        rightBorder.GetComponent<Renderer>().material.mainTextureOffset = new Vector2 (Time.time * borderSpeed, 0);
        
        // A new waitFor starts every frame; the one begun on the first frame is the first to load
        // the level.
        StartCoroutine (waitFor());
        for (int i = 1; i < 5; i++) {
            if (Input.GetButtonDown("B_P" + i)) {
                Application.LoadLevel("menu");
            }
        }
    }
    
    IEnumerator waitFor () {
        yield return new WaitForSeconds(33);
        Application.LoadLevel(level);
    }
}
