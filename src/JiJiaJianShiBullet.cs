/*
 * Straight projectile. It starts from rest, gains 5 units per second of speed each second along
 * dir, checks a 0.8 square for the player every physics step, and destroys itself after 5 seconds.
 */
using UnityEngine;

public class JiJiaJianShiBullet : BaseActor
{
    public int dir;
    public float MoveSpeed;
    protected virtual void Start()
    {
        MoveSpeed = 0;
        Destroy(gameObject, 5f);
    }

    public void Init(int dir)
    {
        this.dir = dir;

        Vector3 v3 = transform.localScale;
        // Multiplying by -dir mirrors the scale: dir 1 turns a positive x scale negative.
        v3.x *= -dir;
        transform.localScale = v3;
    }

    private void Update()
    {
        MoveSpeed += Time.deltaTime * 5f;
        transform.Translate(Vector3.right * dir * Time.deltaTime * MoveSpeed);
    }

    protected virtual void FixedUpdate() 
    {
        AttackCheck(this, transform.position, Vector2.one * 0.8f, Defines.PlayerMask);
    }
}
