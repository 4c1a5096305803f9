using UnityEngine;

public class ToMidground : MonoBehaviour {

    public int order;

    // Use this for initialization
    void Start () {
        // At Start, puts this object's renderer on the Midground sorting layer at the given order.
        GetComponent<Renderer>().sortingLayerName = "Midground";
        GetComponent<Renderer>().sortingOrder = order;
    }
}
