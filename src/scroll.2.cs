using UnityEngine;

public class scroll : MonoBehaviour {

	public float speed = 0.2f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// This computes the same time-based offset as Scroll but has no way to stop, so it scrolls
		// for the object's whole lifetime.
		Vector2 offset = new Vector2(Time.time * speed,0); // compute the texture offset from the speed and the time
		 // set it on the material of the surface
		GetComponent<Renderer>().material.mainTextureOffset = offset; 

	}
}
