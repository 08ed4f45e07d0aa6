using UnityEngine;

namespace UnityStandardAssets._2D
{
	/// <summary>
	/// The runner's control: forward at full speed every frame, a jump on Space or a click or tap.
	/// </summary>
	public class Platformer2DUserControl : MonoBehaviour
	{
		private PlatformerCharacter2D m_Character;
		private bool m_Stopped;

		private void Awake()
		{
			m_Character = GetComponent<PlatformerCharacter2D>();
		}

		private void Update()
		{
			if (m_Stopped)
				return;
			bool jump = Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0);
			m_Character.Move(1f, jump);
		}

		/// <summary>
		/// Stops the runner for good: no more forward motion or jumps.
		/// </summary>
		public void stopPlayer()
		{
			m_Stopped = true;
			m_Character.Move(0f, false);
		}
	}
}
