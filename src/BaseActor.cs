/*
 * Base behaviour shared by actors: an overlap-box hit check that posts a hit event to every solid
 * collider it touches, plus helpers that spawn an effect, shake the main camera and play a sound
 * at the actor's position. Bullets and enemies derive from it and call these helpers from their
 * own update loops.
 */
using UnityEngine;
using DG.Tweening;

public class BaseActor : MonoBehaviour
{
    public float Attack = 1;
    public virtual void AttackCheck()
    {
    }

    /// <summary>
    /// 检测攻击
    /// </summary>
    public virtual void AttackCheck(BaseActor target, Vector2 pos, Vector2 size, int layerMask)
    {
        // One event is posted per non-trigger collider, so a GameObject with two solid colliders
        // in the box gets two hits. The target argument is passed on as the event payload.
        Collider2D[] hits = Physics2D.OverlapBoxAll(pos, size, 0, layerMask);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].isTrigger == false)
            {
                EventManager.Instance.PostEvent(hits[i].gameObject, Defines.OnHitEvent, target);
            }
        }
    }



    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public virtual GameObject CreateEffect(Vector3 pos, string name)
    {
        return SimpleFactory.CreateEffect(name, pos);
    }

    /// <summary>
    /// 使摄像机震动
    /// </summary>
    public virtual void ShakeCamera()
    {
        Camera.main.transform.DOShakePosition(0.25f, 0.15f, 20, 100, false, true);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="res"></param>
    /// <returns></returns>
    public virtual AudioSource PlaySound(string res, bool isLoop = false)
    {
        AudioClip clip = Resources.Load<AudioClip>(res);
        return Singleton<GameFacade>.Instance.AudioManager.Play(clip, isLoop, this.transform.position);
    }

}
