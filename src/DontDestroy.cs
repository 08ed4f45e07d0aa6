/*
 * Keeps this object alive across scene loads from its Start onward.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	void Start() 
	{
		DontDestroyOnLoad(gameObject);
	}
}
