/*
 * Moves a bullet along dir every frame and checks for the player every physics step with a square
 * box whose side equals the collider radius. The bullet destroys itself after five seconds.
 */
using UnityEngine;

public class BulletBase : BaseActor
{
    public Vector3 dir;
    public float Check_R;
    public float MoveSpeed;
    protected virtual void Awake()
    {
        Check_R = transform.GetComponent<CircleCollider2D>().radius;
    }
    protected virtual void Start()
    {
        Destroy(this.gameObject, 5);
    }
    protected virtual void Update()
    {
        transform.Translate(dir * Time.deltaTime * MoveSpeed);
    }
    protected virtual void FixedUpdate()
    {
        AttackCheck(this, transform.position, Vector2.one * Check_R, Defines.PlayerMask);
    }

    public virtual void Flip()
    {
        var localScale = this.transform.localScale;
        localScale.x *= -1;
        this.transform.localScale = localScale;
        // dir.x takes the sign of the new scale, so a scale x of 1 becomes -1 and the bullet then
        // travels left.
        dir.x = Mathf.Sign(localScale.x);
    }
}
