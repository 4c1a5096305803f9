/*
 * Shows a random tip from the first eight images, then moves to the next tip every tipTime seconds
 * and wraps after index 7.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class loadTips : MonoBehaviour {
    public Image toLoad;
    public Sprite[] tipImages;
    private int number;
    public int tipTime;
    
    void Start () {
        number = Random.Range (0, 8);
        toLoad.sprite = tipImages[number];
        StartCoroutine (changeTip ());
    }
    void Update () {
    }
    IEnumerator changeTip () {
        yield return new WaitForSeconds(tipTime);
        nextTip ();
        StartCoroutine (changeTip());
    }
    void nextTip () {
        // The index wraps from 7 back to 0, so tipImages needs at least eight entries.
        if (number >= 7) {
            number = 0;
        }
        else {
            number++;
        }
        toLoad.sprite = tipImages[number];
    }
}
