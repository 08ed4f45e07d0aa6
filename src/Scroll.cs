using UnityEngine;
using System.Collections;

public class Scroll : MonoBehaviour {

	private bool stopped;
	public float speed = 0.2f;

	// Use this for initialization
	void Start () {
		StartCoroutine(moveUntilStopped());
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator moveUntilStopped () {
		// Once stopScroll sets the flag, the loop ends at the next frame and the offset stays
		// where it was.
		while(!stopped)
		{
		// compute the texture offset from the speed and the time
			Vector2 offset = new Vector2(Time.time * speed,0); 
			 // set it on the material of the surface
			GetComponent<Renderer>().material.mainTextureOffset = offset;
			// Waits one frame between offset updates.
			yield return 0;
		}
	}

	/// <summary>
	/// Stop scrolling the surface
	/// </summary>
	public void stopScroll(){
		stopped = true;
		}
	}
