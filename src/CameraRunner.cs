/*
 * Keeps the camera six units ahead of the player, at a fixed height.
 */
using UnityEngine;

public class CameraRunner : MonoBehaviour 
{
	public Transform player; 

	void Start ()
	{
	}
	
	void Update ()
	{
	    transform.position = new Vector3(player.position.x + 6, 0, -10);
	}
}
