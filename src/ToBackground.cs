using UnityEngine;

public class ToBackground : MonoBehaviour {

    public int order;

    // Use this for initialization
    void Start() {
        // At Start, puts this object's renderer on the Background sorting layer at the given
        // order.
        GetComponent<Renderer>().sortingLayerName = "Background";
        GetComponent<Renderer>().sortingOrder = order;
    }
}
