using UnityEngine;
using UnityEngine.SceneManagement;

public class IngameMenuManager : MonoBehaviour {
    public string menuSceneName;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Escape, which is also the Android back button, returns to the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(menuSceneName);
        }
    }
}
