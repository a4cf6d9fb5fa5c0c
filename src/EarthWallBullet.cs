/*
 * A stationary hitbox that runs one attack check against the player layer over a 0.7 by 3 box, 0.6
 * seconds after spawning, and destroys itself after 1.25 seconds.
 */
using UnityEngine;

public class EarthWallBullet : BulletBase
{
    private Vector2 size;
    protected override void Awake()
    {
        size = new Vector2(0.7f, 1.8f);
        Attack = 3;
        Invoke("CheckAttack", 0.6f);
    }

    private void CheckAttack()
    {
        AttackCheck(this, transform.position, new Vector2(0.7f, 3), Defines.PlayerMask);
    }

    protected override void Start()
    {
        Attack = 4;
        MoveSpeed = 0;
        Destroy(gameObject, 1.25f);
    }

    protected override void Update()
    {
    }

    protected override void FixedUpdate()
    {
    }
}
