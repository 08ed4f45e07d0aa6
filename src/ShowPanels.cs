using UnityEngine;

/// <summary>
/// Panels are assigned in the Inspector; ShowMenu and HideMenu switch the menu panel's active
/// state, which also stops its children updating.
/// </summary>
public class ShowPanels : MonoBehaviour 
{
	public GameObject optionsPanel;                         //Store a reference to the Game Object OptionsPanel 
	public GameObject optionsTint;                          //Store a reference to the Game Object OptionsTint 
	public GameObject menuPanel;                            //Store a reference to the Game Object MenuPanel 
	public GameObject pausePanel;
	
	
	public void ShowOptionsPanel()
	{
		optionsPanel.SetActive(true);
		optionsTint.SetActive(true);
	}
	
	
	public void HideOptionsPanel()
	{
		optionsPanel.SetActive(false);
		optionsTint.SetActive(false);
	}
    //Call this function to activate and display the Canvas during the main menu
    public void ShowMenu()
    {
        menuPanel.SetActive(true);
    }
	
	
	//Call this function to deactivate and hide the Canvas during the main menu
	public void HideMenu()
	{
        menuPanel.SetActive(false);
    }
	
	
	public void ShowPausePanel()
	{
		pausePanel.SetActive(true);
	}
	
	
	public void HidePausePanel()
	{
		pausePanel.SetActive(false);
	}
}
