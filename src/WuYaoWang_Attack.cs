/*
 * A melee combo state that teleports the boss near the player, closes in, then performs one of
 * three attacks per visit. attackIndex lives on the single state instance, so successive visits
 * rotate through Attack1, Attack2 and Attack3. The first two go to MoveBack, which re-enters this
 * state. The third resets the rotation and hands control to PlayAi.
 */
using UnityEngine;
using DG.Tweening;

public class WuYaoWang_Attack : StateBase<WuYaoWang>
{
    private int attackIndex = 0;
    private bool isMove;
    public WuYaoWang_Attack() {
        // Overrides the field initialiser so that the first Enter increments to 0.
        attackIndex = -1;
    }

    public override void Enter(WuYaoWang target)
    {
        isMove = true;
        target.ani.Play("move_f");
        target.sp.DOFade(1, 0.5f);

        Vector3 tempPos = target.transform.position;
        // Places the boss 0.5 to 2.5 units from the player's x, on the side given by its
        // localScale sign. For example, sign -1 with a roll of 1.2 puts it 1.2 units to the
        // player's left.
        tempPos.x = target.GetPlayerPos().x + (Mathf.Sign(target.transform.localScale.x) * Random.Range(0.5f, 2.5f));
        target.transform.position = tempPos;

        target.gameTimer.Register(0.5f, () =>
        {
            isMove = false;

            attackIndex++;
            switch (attackIndex)
            {
                case 0:
                    Attack1(target);
                    break;
                case 1:
                    Attack2(target);
                    break;
                case 2:
                    Attack3(target);
                    break;
            }
        });
    }

    public override void Execute(WuYaoWang target)
    {
        // Walking stops at the 0.5 s timer, or earlier once the boss is within 0.5 units of the
        // player on x.
        if (isMove && target.GetDistancePlayer_X() >= 0.5f)
        {
            target.LookAtPlayer();
            target.Move();
        }
    }

    void Attack1(WuYaoWang target) {
        target.ani.Play("attack1");
        target.PlaySound("Sounds/attack1", false);
        target.gameTimer.Register(0.3f, () =>
        {
            // The hit check comes 0.3 s into the swing over a 1.8 by 2 area, whereas Attack3 uses
            // 3 by 2 at 0.35 s.
            target.CheckAttack(new Vector2(1.8f, 2f));
        });

        target.gameTimer.Register(1f, () =>
        {
            target.machine.ChangeState(WuYaoWangType.MoveBack);
        });
    }

    void Attack2(WuYaoWang target) {
        target.ani.Play("attack2");
        target.PlaySound("Sounds/attack1", false);
        target.gameTimer.Register(0.3f, () =>
        {
            target.CheckAttack(new Vector2(1.8f, 2f));
        });

        target.gameTimer.Register(1f, () =>
        {
            target.machine.ChangeState(WuYaoWangType.MoveBack);
        });
    }

    void Attack3(WuYaoWang target) {
        // Resets first so the next Enter begins with Attack1 again.
        attackIndex = -1;
        target.ani.Play("attack3");
        target.PlaySound("Sounds/attack1", false);
        target.gameTimer.Register(0.35f, () =>
        {
            target.CheckAttack(new Vector2(3f, 2f));
        });

        target.gameTimer.Register(1f, () =>
        {
            target.PlayAi();
        });
    }

}
