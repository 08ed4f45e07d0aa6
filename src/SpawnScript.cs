using UnityEngine;
using System.Collections.Generic;

public class SpawnScript : MonoBehaviour {
	
	public GameObject[] obj;
	public GameObject player;
	public GameObject blueBalloon;
	public GameObject redBalloon;
	public GameObject ground;
	public GameObject scoreManager;

	private List<Object> instances = new List<Object> (); 

	public float spawnObstacleMin = 1f;
	public float spawnObstacleMax = 2f;
	
	public float spawnSuperItemMin = 7f;
	public float spawnSuperItemMax = 30f;

	/// <summary>
	/// The first call of each balloon spawner only schedules the next one, so no balloon appears at
	/// start; the first one comes 7 to 30 seconds in.
	/// </summary>
	private bool firstCallBlue = true; // first balloon should not be spawned immediately because this looks strange
	private bool firstCallRed = true; // first balloon should not be spawned immediately because this looks strange
	
	
	private void Start () {
		
		SpawnObstacle ();
		SpawnRedBalloon();
		SpawnBlueBalloon ();
	}
	
	private void SpawnGround(){
		Vector3 pos = new Vector3 (transform.position.x, -2.9f, transform.position.z); // -2.9f is below the screen. the ground is not aligned to the wall. 
																						//That's why it uses the height difference to the wall
		Instantiate (ground, pos, Quaternion.identity); // instantiate Ground asset at the position. No rotation

		// Invoke by name reschedules this method, but nothing in this project starts
		// SpawnGround.
		Invoke ("SpawnGround", 1.5f); // call again after 1.5 seconds
	}


	// drops a blue balloon item
	private void SpawnBlueBalloon(){
		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		pos.y += Random.Range(1f, 4.5f); // generate aa height between 1 and 4.5, so the jumping player is able to collect the item
		if(!firstCallBlue){
			Instantiate (blueBalloon, pos, Quaternion.identity); // the first call only schedules the next spawn

		}else{
			firstCallBlue = false;
		}
		Invoke("SpawnBlueBalloon", Random.Range (spawnSuperItemMin, spawnSuperItemMax));
	}

	// drops a red balloon item
	private void SpawnRedBalloon(){
		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		pos.y += Random.Range(1f, 4.5f); // generate aa height between 1 and 4.5, so the jumping player is able to catch the item
		if(!firstCallRed){

			Instantiate (redBalloon, pos, Quaternion.identity);

		}else{

			firstCallRed = false;

		}
		Invoke("SpawnRedBalloon", Random.Range (spawnSuperItemMin, spawnSuperItemMax)); // between 7 and 30s
	}

	// chooses randomly one of the normal obstacles at random time and height. 
	// the height is adjusted depending on the obstacle
	private void SpawnObstacle(){

		// The int overload of Random.Range excludes the max, so every index of obj can be picked
		// and none is out of range. An empty obj array throws.
		GameObject obstacle = obj[Random.Range (0, obj.Length)]; // choose a random obstacle from the list

		Vector3 pos = new Vector3(transform.position.x, transform.position.y, transform.position.z); // get the height and the distance from the spawner

		// get the name of the chosen obstacle. adjust the height to the player position
		// this an ugly solution, but it works. It has to be cause the sizes of the objects are different
		if(obstacle.name.Equals("HorizontalObstacle")){
			// The name is compared against the prefab in obj, not the clone, so renaming a prefab
			// quietly moves its obstacle to the default height rule.
			pos.y -= 0.28f;
		}else if(obstacle.name.Equals("HorizontalObstacleLong")){
			pos.y -= 0.37f;
		}else if(obstacle.name.Equals("FlyingObstacle")){
			
			pos.y += 3f;
			
		} else {
			
			pos.y += obstacle.transform.localScale.y / 2; // other obstacles are raised by half their height
		}

		// Obstacles are added in spawn order, so the oldest, and the one nearest the player, is
		// always at index 0.
		instances.Add (Instantiate (obstacle, pos, Quaternion.identity)); // remember the obstacle so it can be checked if the player has passed it
		
		Invoke ("SpawnObstacle", Random.Range (spawnObstacleMin, spawnObstacleMax)); // between 1 and 2 seconds
	}

	/// <summary>
	/// Checks if the player has passed an obstacle and adds points to the player score
	/// </summary>
	void Update () {
		if(instances.Count > 0){ // there must be some obstacles, because in the first seconds the game is started there is no obstacle in the list
			// take the first obstacle and check if the player has surpassed it
			GameObject first = (GameObject)instances[0];
			
			// Unity's == null is true for a destroyed object, so an obstacle destroyed before the
			// player passed it still scores a point.
			if(first == null){ // if the object has been destroyed, remove it from the list and add points
					
				instances.RemoveAt(0);
				scoreManager.GetComponent<ScoreManager>().addPoints(1);
				// At most one obstacle is removed per frame, so several scoring at once are
				// counted over the following frames.
				return; 
				}
			
			if(player.transform.position.x > first.transform.position.x){ // if the player's x position is greater than the obstacle's x position, 
																		// remove it from the list and add points. this should happen if the player 
																		// has accomplished the obstacle
				
				instances.RemoveAt(0);
				scoreManager.GetComponent<ScoreManager>().addPoints(1);	
			}
		}
	}
}
