/*
 * Removes whatever enters this trigger, taking the whole parent object when the collider belongs
 * to a child.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.transform.parent)
		   {
		       Destroy(other.gameObject.transform.parent.gameObject);
		   }
        else
        {
            Destroy(other.gameObject);
        }
	}
}
