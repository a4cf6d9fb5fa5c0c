using UnityEngine;
using DG.Tweening;

public class WuYaoWang_Magic_Attack_1 : StateBase<WuYaoWang>
{
    private bool isMove;
    public override void Enter(WuYaoWang target)
    {
        isMove = true;
        target.LookAtPlayer();
        target.ani.Play("move_b");
        target.sp.DOFade(0, 0.8f);
        target.gameTimer.Register(1f, () =>
        {
            isMove = false;
            target.ani.Play("idle");
            Vector3 tempPos = Camera.main.WorldToViewportPoint(target.GetPlayerPos());
            // A player right of screen centre sends the boss to the left quarter (viewport x 0 to
            // 0.25), and otherwise to the right quarter (0.75 to 1); y and z keep the boss's
            // current values.
            if (tempPos.x > 0.5f)
            {
                tempPos.x = Random.Range(0f, 0.25f);
            }
            else {
                tempPos.x = Random.Range(0.75f, 1f);
            }

            tempPos = Camera.main.ViewportToWorldPoint(tempPos);
            tempPos.z = target.transform.position.z;
            tempPos.y = target.transform.position.y;
            target.transform.position = tempPos;


            target.LookAtPlayer();
            target.sp.DOFade(1, 0.8f);
        });

        target.gameTimer.Register(2f, delegate {
            target.LookAtPlayer();
            target.ani.Play("cast1");
            target.gameTimer.Register(0.4f, () => {
                target.CreateThunder();
            });

            target.gameTimer.Register(1.444f, () => {
                target.PlayAi();
            });
        });
    }

    public override void Execute(WuYaoWang target)
    {
        // Backing off runs only until the 1 s callback clears isMove.
        if (isMove)
        {
            target.Move(-1.5f);
        }
    }
}
