/*
 * Beam hitbox that posts an OnHitEvent every time a non-trigger player collider enters it, with no
 * one-hit limit. Its lifetime comes from the 1 s Destroy in CreateLineBullet.
 */
using UnityEngine;
using DG.Tweening;

public class ShiTouRen_LineBullet : BaseActor
{
    private void Awake() {
        
    }

    private void OnTriggerEnter2D(Collider2D col) {
        if (col.transform.CompareTag("Player") && col.isTrigger == false)
        {
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }
}
