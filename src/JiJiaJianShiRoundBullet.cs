/*
 * Wave projectile. It advances along x at 3 units per second in dir while y follows a sine of
 * amplitude R around its starting height. It eases toward each target point at up to 50 units per
 * second, checks a 0.8 square each physics step, and is destroyed after 10 seconds.
 */
using UnityEngine;

public class JiJiaJianShiRoundBullet : BaseActor
{
    public int dir;
    public float MoveSpeed;
    public float R = 2;
    private Vector3 pos;
    float y;
    private void Start()
    {
        MoveSpeed = 3f;
        // Start runs after Init and the spawner's position assignment, so y records the spawn
        // height as the wave centre.
        y = transform.position.y;

        Destroy(gameObject, 10f);
    }
    public void Init(int dir, float r)
    {
        R = r;
        this.dir = dir;

        Vector3 v3 = transform.localScale;
        v3.x *= -dir;
        transform.localScale = v3;
    }

    private void Update()
    {
        pos = transform.position;
        pos.x += MoveSpeed * Time.deltaTime * dir;
        // The phase comes from realtimeSinceStartup rather than the bullet's age, so a bullet can
        // start anywhere in the wave. An R of -2 mirrors the wave.
        pos.y = y + R * Mathf.Sin(Time.realtimeSinceStartup * MoveSpeed);
        transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * 50f);
    }

    private void FixedUpdate()
    {
        AttackCheck(this, transform.position, Vector2.one * 0.8f, Defines.PlayerMask);
    }
}
