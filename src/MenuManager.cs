/*
 * Controls the main menu: Escape quits the application, and the two public methods load the game
 * scene or the highscore scene named in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public string gameSceneName;
    public string highScoreSceneName;
    private object someObject;
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	    if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    public void LoadGame()
    {
        SceneManager.LoadScene(gameSceneName);
    }

    public void LoadHighscore ()
    {
        SceneManager.LoadScene(highScoreSceneName);
    }
}
