/*
 * Exposes quitting the application as a public method for UI events.
 */
using UnityEngine;

public class QuitApplication : MonoBehaviour {

	public void Quit()
    {
        Application.Quit();
    }
}
