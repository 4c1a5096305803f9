using UnityEngine;

public class ToForeground : MonoBehaviour {

    public int order;

    // Use this for initialization
    void Start () {
        // At Start, puts this object's renderer on the Foreground sorting layer at the given
        // order.
        GetComponent<Renderer>().sortingLayerName = "Foreground";
        GetComponent<Renderer>().sortingOrder = order;
    }
}
