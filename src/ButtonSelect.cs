/*
 * Gives input focus to the assigned button each time the object is enabled, after logging whether
 * that button was active and enabled at that moment.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonSelect : MonoBehaviour {
    public Button selectButton;

    void OnEnable () {
        print(selectButton.isActiveAndEnabled);
        selectButton.Select();
    }
    IEnumerator select () {
        while (!selectButton.isActiveAndEnabled) {
            selectButton.Select ();
            yield return null;
        }
    }
}
