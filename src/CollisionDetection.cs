/*
 * Handles the player's trigger contacts with balloons and obstacles, and runs the death sequence.
 * A blue balloon gives either a one-hit shield or points. A red balloon gives either a ten-second
 * speed-up or a point loss, and Update counts the speed-up down and then restores the normal
 * values. Hitting an obstacle without the shield starts GameOver, which stops the scene and then
 * either shows an ad or reloads the game scene. A static shuffled list decides which deaths show
 * the ad, and it outlives scene reloads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using System.Linq;

public class CollisionDetection : MonoBehaviour
{
    public string gameSceneName;

    private bool superPower = false;
    public GameObject balloonCollisionEffect,
                      obstacleCollisionEffect,
                      playerDeathEffect,
                      scoreManager,
                      lightning;
    public Text countdown;
    bool countdownActive = false;
    public AudioSource audioSource;
    public AudioClip balloonPop,
                    explosion,
                    crash;
    private double timeLeft = 10;
    public GameObject[] backgroundlayers;
    public GameObject scrollingGround;
    public int adInterval;
    private bool isDead = false;
    /// <summary>
    /// Holds the numbers 1..adInterval in shuffled order; one number is taken per death, and the ad
    /// plays when the taken number equals adInterval.
    /// </summary>
    private static List<int> randomNumbers;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "BlueBalloon")
        {
            audioSource.PlayOneShot(balloonPop);
            // The integer Range excludes its upper bound, so this gives 0 or 1, an even split
            // between the two bonuses.
            int randomBonusOption = UnityEngine.Random.Range(0, 2);
            switch (randomBonusOption)
            {
                case 0:
                    // While the shield is up, another case-0 blue balloon gives nothing, so the
                    // shield never stacks.
                    if (!superPower)
                    {
                        lightning.GetComponent<Animation>().Stop();
                        lightning.GetComponent<Animation>().Play("lightninganimation");
                        superPower = true;
                    }
                    break;
                case 1:
                    scoreManager.GetComponent<ScoreManager>().addPoints(10);
                break;
            }
            Destroy(Instantiate(balloonCollisionEffect, other.transform.position, Quaternion.identity), 3f);
            Destroy(other.gameObject);
        }
        else if (other.tag == "RedBalloon")
        {
            audioSource.PlayOneShot(balloonPop);
            int randomMalusOption = UnityEngine.Random.Range(0, 2);
            switch (randomMalusOption)
            {
                case 0:
                    // A second red balloon does not restart or extend a countdown that is already
                    // running.
                    if (!countdownActive)
                    {
                        audioSource.pitch = 1.2f;
                        countdownActive = true;
                        timeLeft = 10;
                        countdown.text = ((int)timeLeft).ToString();
                        countdown.GetComponent<Animation>().Stop();
                        countdown.GetComponent<Animation>().Play("countdown_fadein");
                        // Gravity 8, jump force 1000, max speed 14 and ground speed 0.675 last
                        // until Update sets them back to 4, 700, 11 and 0.528.
                        gameObject.GetComponent<Rigidbody2D>().gravityScale = 8;
                        gameObject.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().setJumpForce(1000);
                        gameObject.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().setMaxSpeed(14);
                        scrollingGround.GetComponent<Scroll>().speed = 0.675f;
                    }
                    break;
                case 1:
                    scoreManager.GetComponent<ScoreManager>().addPoints(-10);
                    break;
            }
            Destroy(Instantiate(balloonCollisionEffect, other.transform.position, Quaternion.identity), 3f);
            Destroy(other.gameObject);
        }
        else if (other.tag == "Obstacle")
        {
            if (!superPower)
            {
                
                // Repeated obstacle contacts during the death sequence are ignored, so the
                // highscore is stored and GameOver is started only once.
                if (!isDead)
                {
                    scoreManager.GetComponent<ScoreManager>().StoreHighscore();
                    StartCoroutine(GameOver());
                    isDead = true;
                }
            }
            else
            {
                // With the shield up, the obstacle is destroyed instead of the player, and the
                // shield is used up.
                audioSource.PlayOneShot(explosion);
                lightning.GetComponent<Animation>().Stop();
                lightning.GetComponent<Animation>().Play("lightningfadeout");
                Destroy(Instantiate(obstacleCollisionEffect, other.transform.position, Quaternion.identity), 3f);
                Destroy(other.gameObject);
                superPower = false;
            }
        }
    }
    IEnumerator GameOver()
    {
        audioSource.PlayOneShot(crash);
        gameObject.GetComponent<UnityStandardAssets._2D.Platformer2DUserControl>().stopPlayer();
        
        foreach (GameObject go in backgroundlayers)
        {
            go.GetComponent<Scroll>().stopScroll();
        }
        scrollingGround.GetComponent<Scroll>().stopScroll();
        var newPosition = new Vector3(transform.position.x + 1, transform.position.y, transform.position.z);
        Destroy(Instantiate(playerDeathEffect, newPosition, Quaternion.identity), 3f);

        // Only the renderer is hidden; the object and this script stay active, so the coroutine
        // can go on running.
        gameObject.GetComponent<Renderer>().enabled = false;
        
        yield return new WaitForSeconds(0.5f);
        // After the half-second wait, each death either plays an ad or reloads the scene, and the
        // list is refilled only on the death that plays the ad.
        if (checkIfGuessedCorrectly())
        {
            ShowAd();
            fillNumbersList();
        }
        else
        {
            reloadScene();
        }
    }
    
    public void reloadScene()
    {
        isDead = false;
        SceneManager.LoadScene(gameSceneName);
    }

	public void ShowAd()
	{
	    audioSource.Stop();
	    if (Advertisement.IsReady())
	    {
	        var showOptions = new ShowOptions();
            // Every ad result, including a failure or a skip, ends in a scene reload.
            showOptions.resultCallback = result => {
                switch (result)
                {
                    case ShowResult.Finished:
                        reloadScene();
                        break;
                    case ShowResult.Failed:
                        Debug.Log("Failed");
                        reloadScene();
                        break;
                    case ShowResult.Skipped:
                        reloadScene();
                        break;
                }
            };

	        Advertisement.Show(null, showOptions);

	    }
	    else
	    {
	        // When no ad is ready, the scene reloads at once without one.
	        reloadScene();
	    }
	}
    void Update()
    {
        if (countdownActive)
        {
            // Counts down using frame time; once the value drops below zero, the normal physics
            // and ground speed return and the counter fades out.
            timeLeft -= Time.deltaTime;
            if (timeLeft < 0)
            {
                audioSource.pitch = 1f;
                countdownActive = false;
                countdown.GetComponent<Animation>().Stop();
                countdown.GetComponent<Animation>().Play("countdown_fadeout");
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
                gameObject.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().setJumpForce(700);
                gameObject.GetComponent<UnityStandardAssets._2D.PlatformerCharacter2D>().setMaxSpeed(11);
                scrollingGround.GetComponent<Scroll>().speed = 0.528f;
            }
            // The cast truncates toward zero: 9.7 shows 9, and -0.02 right after expiry still
            // shows 0.
            countdown.text = ((int)timeLeft).ToString();
        }
    }

    void Start()
    {
        // The list is static, so after a scene reload the rest of the current cycle is kept rather
        // than reshuffled.
        if (randomNumbers == null)
        {
            fillNumbersList();  
        }
    }

    void fillNumbersList()
    {
        randomNumbers = new List<int>(adInterval);
        for (int i = 1; i <= adInterval; i++)
        {
            randomNumbers.Add(i);
        }
        // Ordering by fresh Guid keys shuffles the list.
        randomNumbers = randomNumbers.OrderBy(a => Guid.NewGuid()).ToList();
        // Reshuffles until adInterval is not first, so the first death of a cycle never shows an
        // ad; with adInterval 3, the order [2,3,1] plays the ad on the second death.
        while (randomNumbers[0] == adInterval)
        {
             randomNumbers = randomNumbers.OrderBy(a => Guid.NewGuid()).ToList();
        }
    }

    bool checkIfGuessedCorrectly()
    {
        // Takes and removes the head of the list; when adInterval is taken, GameOver rebuilds the
        // list, so it still holds adInterval each time it is read here.
        int numberGuessed = randomNumbers[0];
        randomNumbers.RemoveAt(0);
        if (numberGuessed == adInterval)
            return true;
        return false;
    }
}
