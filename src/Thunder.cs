/*
 * Lightning strike effect: it removes itself 0.625 s after Awake, and 0.3 s after Start it plays a
 * sound and runs one 1.2 by 4 box hit check against the player.
 */
using UnityEngine;
using DG.Tweening;

public class Thunder : BaseActor
{
    private void Awake() {
        Destroy(gameObject, 0.625f);
    }

    private void Start() {
        Invoke("DelayCheckAttack", 0.3f);
    }

    private void DelayCheckAttack()
    {
        PlaySound("Sounds/hitlightning");
        AttackCheck(this, transform.position, new Vector2(1.2f, 4f), Defines.PlayerMask);
    }

}
