/*
 * Death state: plays die, zeroes gravity and disables the capsule collider, and calls
 * RemoveEvents. After 3 it removes this enemy from EnemyManager and then calls InitEnemy with a
 * fixed key.
 */
using UnityEngine;

public class NiutTou_Die : StateBase<NiutTou>
{
    public override void Enter(NiutTou target)
    {
        target.ani.Play("die");
        target.body.gravityScale = 0;
        target.transform.GetComponent<CapsuleCollider2D>().enabled = false;

        target.RemoveEvents();
        target.gameTimer.Register(3f, () =>
        {
            //删除boss,切换到第二个牛头
            Singleton<GameFacade>.Instance.EnemyManager.RemoveEnemy(target);
            Singleton<GameFacade>.Instance.EnemyManager.InitEnemy("10010");
        });
    }

    public override void Execute(NiutTou target)
    {

    }

    public override void Exit(NiutTou target)
    {

    }
}
