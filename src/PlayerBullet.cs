/*
 * Each physics step checks a 0.8 by 0.8 box around the bullet against the enemy layer. The first
 * non-trigger collider found receives a hit event carrying the bullet's Attack, and the bullet
 * then destroys itself.
 */
using UnityEngine;
public class PlayerBullet : JiJiaJianShiBullet {
    private Vector2 size;
    private Collider2D[] cols;
    protected override void Start() {
        base.Start();
        size=Vector2.one*0.8f;
    }
    protected override void FixedUpdate() {
        cols = Physics2D.OverlapBoxAll(transform.position, size, 0, Defines.EnemyMask);
        for(int i=0; i < cols.Length; i++)
        {   
            if(!cols[i].isTrigger)
            {
                EventManager.Instance.PostEvent(cols[i].gameObject, Defines.OnHitEvent, Attack);
                Destroy(this.gameObject);
                break;
            }
        }
    }

}
