using UnityEngine;


namespace UnityStandardAssets.SceneUtils
{
	public class PlaceTargetWithMouse : MonoBehaviour
	{
		
		public GameObject setTargetOn;
		public float surfaceOffset = 1.5f;
		
		void Update () {
			if (!Input.GetMouseButtonDown (0))
				return;
			
			// Some stupid rigmarole to cast a ray
			Ray camRay = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit floorHit;
			// Uses 3D physics, so only 3D colliders are hit.
			if( !Physics.Raycast( camRay, out floorHit))
				return;

            // Lifted along the surface normal; on a flat floor with offset 1.5 the target sits 1.5
            // units above the hit point.
            transform.position = floorHit.point + floorHit.normal * surfaceOffset;

			// Send a message to a nominated object
			if (setTargetOn != null)
				setTargetOn.SendMessage("SetTarget", transform);			
		}
	}
}
