/*
 * Posts a hit event to the Player on first contact and on every physics step while contact lasts,
 * passing the platform as the argument.
 */
using UnityEngine;

public class PlatForm_Die:PlatFormBase
{
    protected override void OnCollisionEnter2D(Collision2D col)
    {
        if (col.transform.CompareTag("Player"))
        {
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }

    private void OnCollisionStay2D(Collision2D col)
    {
        if (col.transform.CompareTag("Player"))
        {
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }
}
