/*
 * Turns an NPC into a damageable enemy: Start loads Id, Hp and Attack from the NPC config, and Hit
 * is registered for hit events addressed to this game object. Hit itself only plays feedback and
 * leaves CurHp to subclasses, which subtract before calling it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcEnemy:Npc
{
    protected override void Start()
    {
        base.Start();
        InitData(SingleBase<GameConfig>.Instance.getNpcById(Id));
    }
    public override void AddEvents()
    {
        EventManager.Instance.AddEvent(Defines.OnHitEvent, gameObject, Hit);
    }

    public override void RemoveEvents()
    {
        EventManager.Instance.RemoveEvent(Defines.OnHitEvent, gameObject, Hit);
    }

    public override void InitData(Dictionary<string, string> data)
    {
        Id = data["Id"];
        MaxHp = float.Parse(data["Hp"]);
        CurHp = MaxHp;
        Attack = float.Parse(data["Attack"]);
    }

    public override void Hit(object args)
    {
        // The first hit ends talking for good: the prompt is hidden and the talk listener is
        // dropped.
        if (!BeAttack)
        {
            BeAttack = true;
            iconTf.gameObject.SetActive(false);
            ArrayList list = new ArrayList();
            list.Add(false);
            list.Add(SingleBase<GameConfig>.Instance.getNpcById(Id)["TalkBtn"]);
            EventManager.Instance.PostEvent(Defines.OnSetTalkActiveEvent, list);
            EventManager.Instance.RemoveEventListener(Defines.OnTalkEvent, showUICallBack);
        }

        SimpleFactory.CreateEffect("hit06", transform.position);
        ShakeCamera();
        PlaySound("Sounds/enemy_hit_heavy", false);
        // Damage is shown negated, so a hit of 12 displays -12.
        Singleton<GameFacade>.Instance.UIManager.ShowHitNum(hitTf, -int.Parse(args.ToString()));
        mat.SetFloat("_FlashAmount", 0.85f);
        // Stopping coroutines lets each new hit restart the flash-ending coroutine.
        StopAllCoroutines();
        StartCoroutine(HitEnd());
    }
}
