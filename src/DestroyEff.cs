/*
 * Destroys its GameObject when time seconds (3 by default) have passed since Start, or when the
 * object is disabled, whichever comes first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyEff : MonoBehaviour {

    public float time = 3f;

    void Start()
    {
        StartCoroutine(destroy());
    }

    private IEnumerator destroy()
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject); 
    }
    void OnDisable()
    {
        Destroy(this.gameObject);
    }

}
