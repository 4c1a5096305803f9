using UnityEngine;


public class LightningBolt : MonoBehaviour {


	// Use this for initialization
	void Start () {
		// Accessing material gives this renderer its own material instance, so each bolt keeps a
		// separate seed.
		Material objectMaterial = this.GetComponent<Renderer>().material;
		objectMaterial.SetFloat ("_StartSeed", Random.value * 500);             
		this.GetComponent<Renderer>().material = objectMaterial;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
