/*
 * Bouncing fire projectile. For 3.5 seconds it clamps itself to the screen vertically, turns down
 * at the top edge, turns up when touching ground, and reverses x at walls. After that the bouncing
 * stops while base.Update keeps running, and the object is destroyed 5 seconds later.
 */
using UnityEngine;

public class TanLiFireBullet : BulletBase
{
    bool isLoop = true;

    private Vector3 viewPos;
    private Vector3 movePos;

    protected override void Awake()
    {
        base.Awake();
        // Zero gravity keeps the vertical motion to what dir sets. The added Rigidbody2D lets
        // trigger contacts with ground and walls be reported.
        gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
    }

    protected override void Start()
    {
        isLoop = true; 

        Invoke("SetLoopToFalse", 3.5f);
    }

    private void SetLoopToFalse()
    { 
        isLoop = false;

        Destroy(gameObject, 5f);
    }

    protected override void Update()
    {
        base.Update();
        if (!isLoop)
        {
            return;
        }
        movePos = Common.LimitPosToScreen(transform, out viewPos);
        // Only y is taken from the clamp. x keeps its current value, so walls rather than the
        // screen edges bound sideways travel.
        movePos.x = transform.position.x;
        if (viewPos.y == 1)
        {
            dir.y = -1;
        }
        transform.position = movePos;
    }

    protected override void FixedUpdate()
    {
        base.FixedUpdate();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!isLoop)
        {
            return;
        }
        if (collision.transform.CompareTag("ground"))
        {
            dir.y = 1;
        }
        else if (collision.transform.CompareTag("wall"))
        {
            dir.x = -dir.x;
        }
    }
}
