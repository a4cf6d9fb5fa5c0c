/*
 * Falling stone spawned by CreateShiTou. On ground contact it is destroyed after 1 second. On
 * Player contact it posts OnHitEvent to the player with itself as argument and is destroyed at
 * once.
 */
using UnityEngine;

/// <summary>
/// 子弹
/// </summary>
public class JiaChong_Bullet : BaseActor
{
    private void Start()
    {

    }
    private void OnCollisionEnter2D(Collision2D col)
    {
        //击中地面
        if (col.transform.CompareTag("ground"))
        {
            // Turning off gravity and the collider stops further collision callbacks from the
            // landed stone during the 1-second delay.
            GetComponent<Rigidbody2D>().gravityScale = 0f;
            GetComponent<CircleCollider2D>().enabled = false;

            Destroy(this.gameObject, 1f);

        }
        else if (col.transform.CompareTag("Player"))
        {
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
            Destroy(this.gameObject);
        }
    }
}
