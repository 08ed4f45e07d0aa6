// Stand-in of the Unity engine, not the engine: its UI, audio-mixer, event-system, ads and scene
// namespaces, as far as the scripts use them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string m_Text;

		public string text
		{
			get => m_Text;
			set
			{
				if (value != m_Text)
					Engine.Print(name + " shows \"" + value + "\"");
				m_Text = value;
			}
		}
	}
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

		// Host: a mixer with these exposed parameters.
		public AudioMixer(params string[] exposed)
		{
			foreach (var p in exposed)
				m_Values[p] = 0;
		}

		public bool SetFloat(string name, float value)
		{
			if (!m_Values.ContainsKey(name))
				return false;
			m_Values[name] = value;
			Engine.Print("mixer " + name + " = " + value);
			return true;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }

	public class StandaloneInputModule : MonoBehaviour
	{
		public bool forceModuleActive;
	}

	public class PointerEventData { }

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	/// <summary>
	/// Stand-in of the ad service: always ready; an ad is a printed line, and it finishes.
	/// </summary>
	public static class Advertisement
	{
		public static bool IsReady() => true;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Engine.Print("ad shown");
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// At the end of the frame; an unknown name is logged and nothing else happens.
		public static void LoadScene(string sceneName)
		{
			if (Engine.s_Scenes.ContainsKey(sceneName))
				Engine.s_Load = sceneName;
			else
				Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
		}

		public static Scene GetSceneAt(int index) => new Scene { name = Engine.s_Scene };
	}
}
