using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene after closing the pause menu found among this object's children, or opens a URL.
/// </summary>
public class SceneAndURLLoader : MonoBehaviour {
    private PauseMenu m_PauseMenu;

    void Awake()
    {
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

	public void SceneLoad(string sceneName)
    {
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName);
    }

    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
