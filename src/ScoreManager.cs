using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public Text scoreCanvas;
	public Text highScoreCanvas;
	public Text scoreChangeCanvas;
	
	public int score; 					// points the player has colleted this round
	public int oldhighscore; 			// if the player's score reaches this, a firework will be displayed
	
	public ParticleSystem highscoreEffect;
	public GameObject mainCamera;
	private bool fireWorkPlayed;
	
	private float effectTimeLeft;
	public float fireworkEffectDuration = 1.5f; // how long the firework should lat in seconds
	
	/// <summary>
	/// Initialize some variables when this object is created
	/// </summary>
	private void Start () {
		oldhighscore = PlayerPrefs.GetInt("highscore", 0);  // try to get the stored highscore. if there is no highscore, use 0
		highScoreCanvas.text = "Best: " + PlayerPrefs.GetInt("highscore"); // display the stored highscore or 0 if there is none
		// A new round starts at 0; the stored best stays in oldhighscore for StoreHighscore to
		// compare against.
		score = 0;
		
		/* time the particle system is played when a new highscore is reached*/
		effectTimeLeft = fireworkEffectDuration;
		
	}

	/// <summary>
	/// checks every frame if firework effect is still played
	/// </summary>
	private void Update () {

		// The countdown runs only while the effect plays, so effectTimeLeft is always back to the
		// full duration before the next Play.
		if(highscoreEffect.isPlaying){ // if the firework effect is played right now, count down the remaining time
			effectTimeLeft -= Time.deltaTime; 

			if(effectTimeLeft <= 0){ // if time is up, stop the firework and reset the counter
				highscoreEffect.Stop ();
				effectTimeLeft = fireworkEffectDuration;

			}

		}
	}
	
	/// <summary>
	/// Adds the points.
	/// </summary>
	/// <param name="points">Points.</param>
	public void addPoints(int points){
		// The highscore check runs before the clamp to 0, so with a negative total it still sees
		// score >= oldhighscore, but that needs oldhighscore > 0 and so never fires below zero.
		score += points; 					// add the points to the overall score
		checkHighscore();				// check if there is a new highscore

		// score must not get negative so reset it to 0
		if(score < 0){ 
			// The clamp only raises the total; a penalty larger than the score costs just what is
			// left, e.g. 5 - 10 gives 0, not -5.
			score = 0;
			
		}
		
		// display the score change only if it is at least 10 to prevent the display of the score every time a single point is added
		if (points >= 10 || points <= -10) {

			// this is only for positive values so add a plus
			if (points > 0) {
				scoreChangeCanvas.text = "+" + points.ToString ();
			} else { // here we already have the minus so just display the points

				scoreChangeCanvas.text = points.ToString ();
			}
			// stop the animation from before and play the fade effect again
			scoreChangeCanvas.GetComponent<Animation>().Stop();
			scoreChangeCanvas.GetComponent<Animation>().Play("fadeinout"); 
		}

		
		scoreCanvas.text = score.ToString ();


	}

	/// <summary>
	/// if the current score is higher than the old highscore, update the highscore to the current score
	/// the highscore is stored for the next start of the game
	/// </summary>
	public void StoreHighscore(){ 
		// Only a strictly higher score is saved; equalling the best leaves the stored value and
		// skips the disk write.
		if (score > oldhighscore) {
					
			PlayerPrefs.SetInt ("highscore", score);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// checks if player has reached a new highscore. if yes: fireworks are played
	///	the old highscore must be more than 0 and 
	///	 the effect is played only once per round
	/// </summary>
	public void checkHighscore(){
		// if the new score is higher than the old one, but the player did not start the level  with 0, play a firework effect 
		// to celebrate the new highscore
		if (score >= oldhighscore && oldhighscore > 0 && !fireWorkPlayed) {

			highscoreEffect.Play();
			fireWorkPlayed = true;


		}
	}
}
