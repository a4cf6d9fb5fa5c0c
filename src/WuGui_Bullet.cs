/*
 * Physics-driven fireball. Init stores direction and force, and Start applies them as one impulse
 * and schedules AutoDestroy at 4 s. The first player collision or the timeout plays "BossBullet"
 * and removes the fireball 1 s later, and isDelete makes these two endings exclusive.
 */
using UnityEngine;

public class WuGui_Bullet : BaseActor
{
    private Animator ani;
    private bool isDelete;
    private CircleCollider2D col;
    private Rigidbody2D body;
    private Vector2 dir;
    private float force;

    private void Awake() {
        ani = GetComponent<Animator>();
        col = GetComponent<CircleCollider2D>();
        body = GetComponent<Rigidbody2D>();
        isDelete = false;
    }
    private void Start() {
        // Init must run before Start; CreateFireBullet calls it in the same frame the bullet is
        // created.
        body.AddForce(dir * force, ForceMode2D.Impulse);
        Invoke("AutoDestroy", 4);
    }

    public void Init(Vector2 dir, float force)
    {
        this.dir = dir;
        this.force = force;
    }

    private void OnCollisionEnter2D(Collision2D col) {
        if(isDelete) return;
        if(col.transform.CompareTag("Player"))
        {
            isDelete = true;
            // Further contact with this player collider is ignored and horizontal speed is
            // stopped, so the fireball drops in place while its burst plays.
            Physics2D.IgnoreCollision(col.collider, this.col, true);
            body.velocity = new Vector2(0, body.velocity.y);
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
            ani.Play("BossBullet");
            Destroy(gameObject, 1);
        }
    }

    private void AutoDestroy()
    {
        if(isDelete) return;
        isDelete = true;
        // With the collider off and gravity at 0, the fireball stays frozen where it is for its
        // final second.
        body.velocity = Vector2.zero;
        col.enabled = false;
        body.gravityScale = 0;
        ani.Play("BossBullet");
        Destroy(gameObject, 1);
    }
}
