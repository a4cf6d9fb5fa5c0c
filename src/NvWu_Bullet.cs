/*
 * A straight-moving shot that travels along dir at 7 units per second, hit-checks the player on
 * each physics step and expires after 5 seconds.
 */
using UnityEngine;

public class NvWu_Bullet : BaseActor
{
    public Vector3 dir;

    private void Start()
    {
        Destroy(gameObject, 5f);
    }

    private void Update()
    {
        transform.Translate(dir * Time.deltaTime * 7);
    }

    private void FixedUpdate()
    {
        AttackCheck(this, transform.position, Vector2.one * 0.2f, Defines.PlayerMask);
    }
}
