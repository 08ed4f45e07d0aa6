/*
 * After each scene load, creates an EventSystem with a forced standalone input module if the scene
 * has none, so UI input keeps working.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker: MonoBehaviour
{

	void OnLevelWasLoaded()
	{
		if (!FindObjectOfType<EventSystem>())
		{
			GameObject eventGO = new GameObject ("EventSystem");
			eventGO.AddComponent<EventSystem> ();
			eventGO.AddComponent<StandaloneInputModule> ().forceModuleActive = true;
		}
	}
}
