/*
 * Sun-bullet spell that idles for 1 s, plays cast2, fires the bullet 0.7 s into the cast and calls
 * PlayAi 1.208 s into it.
 */
using UnityEngine;

public class WuYaoWang_Magic_Attack_2 : StateBase<WuYaoWang>
{
    public override void Enter(WuYaoWang target)
    {
        target.ani.Play("idle");
        target.gameTimer.Register(1, delegate
       {
           target.ani.Play("cast2");
           target.gameTimer.Register(0.7f, () => {
               target.CreateSunBullet();
           });

           target.gameTimer.Register(1.208f, () => {
               target.PlayAi();
           });
       });
    }
}
