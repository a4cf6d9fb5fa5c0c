/*
 * Handles a talkable NPC. When the Player enters its 2D trigger, it shows the icon child, posts a
 * talk-button request holding true and the configured TalkBtn value, and subscribes to the talk
 * event; leaving reverses all three. Once BeAttack is set, both trigger paths do nothing. A talk
 * event turns the NPC toward the player and opens the configured UI, unless that name is None.
 */
using System.Collections;
using UnityEngine;

public class Npc:EnemyBase
{
    protected Transform iconTf;
    public bool BeAttack;
    protected override void Awake()
    {
        base.Awake();
        BeAttack = false;
        iconTf=transform.Find("icon");
    }

    public override void AddEvents()
    {
    }

    public override void RemoveEvents()
    {
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (BeAttack)
        {
            return;
        }
        if (col.transform.CompareTag("Player"))
        {
            iconTf.gameObject.SetActive(true);
            // The list is read as a visibility flag followed by the button entry from the NPC
            // config.
            ArrayList list=new ArrayList();
            list.Add(true);
            list.Add(SingleBase<GameConfig>.Instance.getNpcById(Id)["TalkBtn"]);
            EventManager.Instance.PostEvent(Defines.OnSetTalkActiveEvent, list);
            EventManager.Instance.AddEventListener(Defines.OnTalkEvent, showUICallBack);
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D col)
    {
        if (BeAttack)
        {
            return;
        }
        if (col.transform.CompareTag("Player"))
        {
            iconTf.gameObject.SetActive(false);
            ArrayList list = new ArrayList();
            list.Add(false);
            list.Add(SingleBase<GameConfig>.Instance.getNpcById(Id)["TalkBtn"]);
            EventManager.Instance.PostEvent(Defines.OnSetTalkActiveEvent, list);
            EventManager.Instance.RemoveEventListener(Defines.OnTalkEvent, showUICallBack);
        }
    }
    protected virtual void OnDestroy()
    {
        // Unsubscribing here also covers destruction while the player is still inside the trigger.
        EventManager.Instance.RemoveEventListener(Defines.OnTalkEvent, showUICallBack);
    }

    protected virtual void showUICallBack(object args)
    {
        LookAtPlayer();
        string uiName = SingleBase<GameConfig>.Instance.getNpcById(Id)["UIName"];
        if (uiName == "None")
        {
            return;
        }
        Singleton<GameFacade>.Instance.UIManager.ShowUI(uiName);
    }
}
