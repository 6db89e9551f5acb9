/*
 * Destroys the object as soon as no camera renders it any longer.
 */
using UnityEngine;

public class delcame : MonoBehaviour {

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
}
