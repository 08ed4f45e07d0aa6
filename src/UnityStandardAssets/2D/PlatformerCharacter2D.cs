using UnityEngine;

namespace UnityStandardAssets._2D
{
	/// <summary>
	/// Moves the runner's Rigidbody2D: sideways at up to the max speed, and up with the jump force
	/// when it is on the ground.
	/// </summary>
	public class PlatformerCharacter2D : MonoBehaviour
	{
		private float m_MaxSpeed = 11f;
		private float m_JumpForce = 700f;
		private Rigidbody2D m_Rigidbody2D;

		private void Awake()
		{
			m_Rigidbody2D = GetComponent<Rigidbody2D>();
		}

		public void Move(float move, bool jump)
		{
			m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);
			if (jump && m_Rigidbody2D.IsTouchingLayers())
				m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
		}

		public void setJumpForce(float jumpForce)
		{
			m_JumpForce = jumpForce;
		}

		public void setMaxSpeed(float maxSpeed)
		{
			m_MaxSpeed = maxSpeed;
		}
	}
}
