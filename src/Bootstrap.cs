/*
 * Waits for the end of the first frame after Start, then loads the scene named Start through
 * LoadLevel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bootstrap : MonoBehaviour {

    void Start()
    {
        StartCoroutine(init());
    }

    IEnumerator init()
    {
        yield return new WaitForEndOfFrame();
        LoadLevel.loadNewScene("Start");
        
    }
}
