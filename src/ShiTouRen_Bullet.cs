/*
 * Straight-flying rock. Init sets its direction and turns the sprite to match, Update moves it by
 * hand each frame at speed 12, and a player hit posts one OnHitEvent.
 */
using UnityEngine;

public class ShiTouRen_Bullet : BulletBase
{
    public bool isAttack = true;
    private Vector3 pos;

    protected override void Awake()
    {
        MoveSpeed = 12;
    }

    public void Init(Vector3 dir)
    {
        this.dir = dir;
        // Atan2 returns radians from the +x axis, so a direction of (0, 1) turns the rock to 90
        // degrees.
        float angle = Mathf.Atan2(this.dir.y, this.dir.x);
        transform.eulerAngles = new Vector3(0, 0, angle * Mathf.Rad2Deg);
    }

    protected override void Update()
    {
        pos = transform.position;
        pos += dir * Time.deltaTime * MoveSpeed;
        transform.position = pos;
    }

    /// <summary>
    /// The empty override replaces the base FixedUpdate, so Update alone moves the rock.
    /// </summary>
    protected override void FixedUpdate()
    {
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if(!isAttack) return;
        if (col.transform.CompareTag("Player") && col.isTrigger == false)
        {
            PlayerController player = col.transform.GetComponent<PlayerController>();
            if(player != null)
            {
                // A dashing, rolling or dead player is passed through without using up the hit, so
                // the rock can still strike later.
                if(player.pl.cmd is CommandDash || player.pl.cmd is CommandRoll || player.pl.cmd is CommandDie)
                {
                    return;
                }
            }
            // isAttack drops before posting, so one rock hits at most once.
            isAttack = false;
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }
}
