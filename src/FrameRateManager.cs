/*
 * Waits one second after start, then turns off vsync and applies the chosen target frame rate.
 */
using UnityEngine;
using System.Collections;

public class FrameRateManager : MonoBehaviour {
    public int frameRate = 60;

	// Use this for initialization
	void Start () {
        StartCoroutine(changeFramerate());

    }

    IEnumerator changeFramerate()
    {
        yield return new WaitForSeconds(1);
        // Unity ignores targetFrameRate while vSyncCount is nonzero, so vsync is switched off
        // first.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = frameRate;
    }
}
