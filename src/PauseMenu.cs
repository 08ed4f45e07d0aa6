using UnityEngine;

/// <summary>
/// The pause state of the menu UI, kept by the ShowPanels on this object.
/// </summary>
public class PauseMenu : MonoBehaviour
{
	public void MenuOff()
	{
		GetComponent<ShowPanels>().HidePausePanel();
	}
}
