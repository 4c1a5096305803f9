/*
 * Loads the scene at the given build index as soon as a UI event calls LoadScene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LoadOnClick : MonoBehaviour {

    public GameObject loadingImage;
    public void LoadScene(int level)
    {
        Application.LoadLevel(level);
    }
}
