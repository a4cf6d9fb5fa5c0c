/*
 * Projectile that stays still for 0.667, then runs BulletBase's Update every frame and is
 * destroyed 5 seconds after it starts moving. On touching the player's non-trigger collider, it
 * stops, posts OnHitEvent with itself, plays thunder_bird_hit and is destroyed 0.417 later. It
 * skips this while the player's command is dash, roll or die.
 */
using UnityEngine;

public class ThunderBird_Bullet : BulletBase
{
    private bool isMove;
    private bool isDelete;
    private float time = 2f;
    private CircleCollider2D col;
    private Animator ani;

    protected override void Awake()
    {
        base.Awake();
        col = GetComponent<CircleCollider2D>();
        ani = GetComponent<Animator>();
    }

    protected override void Start()
    {
        isMove = false;
        isDelete = false;
        Invoke("canMove", 0.667f);

        Vector3 v3 = transform.localScale;
        // The x scale takes dir.x directly, so -1 mirrors the sprite.
        v3.x = dir.x;
        transform.localScale = v3;
    }

    protected override void Update()
    {

        if (!isMove)
        {
            return;
        }

        // 2秒后增加速度 翻转
        time -= Time.deltaTime;
        if (time <= 0)
        {
            // time only counts down while moving. The first speed doubling and flip happen at 2
            // seconds, and the next would come at 7, after the 5 second Destroy, so only one
            // occurs.
            time = 5f;
            MoveSpeed *= 2;
            Flip();
        }
         
        base.Update();
    }
     

    private void canMove()
    {
        isMove = true;
        Destroy(gameObject, 5f);
    }

    /// <summary>
    /// base.FixedUpdate is not called, so hits for this bullet come only from OnTriggerEnter2D.
    /// </summary>
    protected override void FixedUpdate()
    {

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // isDelete makes the hit fire once, even if more contacts arrive during the 0.417 before
        // destruction.
        if (isDelete)
        {
            return;
        }
        if (col.transform.CompareTag("Player") && !col.isTrigger)
        {
            PlayerController pc = col.transform.GetComponent<PlayerController>();

            if (pc != null)
            {
                // 闪避 滚动 死亡状态都干扰不了
                if (pc.pl.cmd is CommandDash
                    || pc.pl.cmd is CommandRoll
                    || pc.pl.cmd is CommandDie)
                {
                    return;
                }
            }

            isDelete = true;
            isMove = false;
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
            ani.Play("thunder_bird_hit");
            Destroy(gameObject, 0.417f);
        }
    }
}
