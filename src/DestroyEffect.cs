/*
 * Removes its own game object time seconds after it awakes.
 */
using UnityEngine;

public class DestroyEffect:MonoBehaviour
{
    public float time;

    private void Awake()
    {
        Destroy(gameObject, time);
    }
}
