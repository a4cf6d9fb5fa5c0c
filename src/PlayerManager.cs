/*
 * Holds the player controller created by InitPlayer and deletes the player on teardown. OnInit,
 * OnUpdate and OnFixedUpdate add nothing of their own.
 */
using UnityEngine;

public class PlayerManager : BaseManager
{
    public PlayerController pCtl;
    public PlayerManager(GameFacade facade) : base(facade) {
    }

    public override void OnInit()
    {
        base.OnInit();
    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void OnFixedUpdate()
    {
        
    }
    public override void OnDestroy()
    {
        // Nothing is deleted when no player exists or its pl is null. Clearing pCtl lets a later
        // InitPlayer start fresh.
        pCtl?.pl.Delete();
        pCtl = null;
    }

    public void InitPlayer() {
        GameObject obj = SimpleFactory.CreateModel("hero2");
        pCtl = obj.GetComponent<PlayerController>();
    }
}
