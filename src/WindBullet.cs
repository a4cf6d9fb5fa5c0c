/*
 * Wind projectile that starts still and gains 2.7 units per second of speed each second. It checks
 * a 0.7 by 1.8 box against the player every physics step with Attack 4, until it is destroyed at 8
 * s.
 */
using UnityEngine;

public class WindBullet : BulletBase
{
    private int flipCount = 3;
    private float timer = 3f;
    private Vector2 size;

    protected override void Awake()
    {
        size = new Vector2(0.7f, 1.8f);
    }

    protected override void Start()
    {
        Attack = 4;
        MoveSpeed = 0;
        Destroy(gameObject, 8);
    }

    protected override void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = 1.7f;
            // flipCount is decremented before the test, so Flip runs at 3 s and 4.7 s only; at 6.4
            // s the count reaches 0.
            flipCount--;
            if (flipCount > 0)
            {
                Flip();
            }
        }

        MoveSpeed += Time.deltaTime * 2.7f;
        transform.Translate(dir * MoveSpeed * Time.deltaTime);
    }

    protected override void FixedUpdate()
    {
        AttackCheck(this, transform.position, size, Defines.PlayerMask);
    }
}
