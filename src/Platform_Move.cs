/*
 * Once DoMove is called, the platform becomes a trigger and travels along dir at 35 times dir's
 * length per second, hitting the Player on trigger contact.
 */
using UnityEngine;

public class Platform_Move:PlatForm_Die
{
    public bool isMove;
    public Vector3 dir;

    public void DoMove()
    {
        isMove = true;
        GetComponent<BoxCollider2D>().isTrigger = true;
	}

    private void Update()
    {
        if (isMove)
        {
            Vector3 pos = transform.position;
            pos += dir * Time.deltaTime * 35;
            transform.position = pos;
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        // Trigger colliders on the player are skipped, and dashing, rolling or dying players pass
        // through unhurt.
        if (col.transform.CompareTag("Player")&&!col.isTrigger)
        {
            PlayerController pCtl = col.transform.GetComponent<PlayerController>();
            if (pCtl != null)
            {
                if (pCtl.pl.cmd is CommandDash || pCtl.pl.cmd is CommandRoll || pCtl.pl.cmd is CommandDie)
                {
                    return;
                }
            }
            EventManager.Instance.PostEvent(col.gameObject, Defines.OnHitEvent, this);
        }
    }
}
