/*
 * A box projectile that damages the player at most once. AddForce launches it weightless as a
 * trigger, gives it an impulse and a five-second lifetime, and the collision and trigger handlers
 * post a hit event to the player. The isAttack flag gates both handlers, so touching ground or
 * landing one hit disarms it.
 */
using UnityEngine;

public class BigBoxBullet : BulletBase
{
    private Rigidbody2D body;
    public bool isAttack = true;
    public BoxCollider2D col;

    protected override void Awake()
    {
        body = GetComponent<Rigidbody2D>();
        col = GetComponent<BoxCollider2D>();
    }

    protected override void Start()
    {
        Attack = 2;
    }

    protected override void Update()
    {
    }

    protected override void FixedUpdate()
    {
    }

    public override void Flip()
    {
    }

    public void AddForce(Vector2 dir, float force)
    {
        // With zero gravity and trigger mode, a launched box flies straight, and contacts reach
        // OnTriggerEnter2D instead of OnCollisionEnter2D.
        body.gravityScale = 0;
        col.isTrigger = true;
        isAttack = true;
        body.AddForce(dir * force, ForceMode2D.Impulse);
        Destroy(gameObject, 5f);
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (isAttack == false) return;
        if (col.transform.CompareTag("ground"))
        {
            isAttack = false;
            return;
        }
        if (col.transform.CompareTag("Player"))
        {
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
            isAttack = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (isAttack == false) return;
        if (col.transform.CompareTag("Player") && col.isTrigger == false)
        {
            PlayerController controller = col.transform.GetComponent<PlayerController>();
            // A player who is dashing, rolling or dying passes through, and the box stays armed.
            if (controller != null && (controller.pl.cmd is CommandDash || controller.pl.cmd is CommandRoll || controller.pl.cmd is CommandDie))
            {
                return;
            }
            isAttack = false;
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }
}
