/*
 * Shared base for boss enemies. Awake caches components and subscribes Hit to the hit event
 * together with this gameObject, and Update advances the enemy's own GameTimer so callbacks that
 * states register on it fire. Facing lives in the sign of localScale.x: Flip toggles it, IsRight
 * reads it, and the movement and impulse helpers follow it. Hit plays the shared feedback (effect,
 * shake, sound, damage number, white flash), while GeDouWang's override changes HP before calling
 * it. The death states call OnDieCallBack to spawn the reward chest, and OnDelete unsubscribes
 * before destroying the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBase : BaseActor,ICharacter
{
    public string Id;

    public Animator ani;

    public Rigidbody2D body;

    /// <summary>
    /// Speed used by Move() and Move(dir); Move(speed) and Move(dir, moveSpeed) ignore it.
    /// </summary>
    public float MoveSpeed = 15;

    /// <summary>
    /// 20 is only a default; InitData overwrites MaxHp from config and starts CurHp at MaxHp.
    /// </summary>
    public float CurHp = 20;

    public float MaxHp = 20;

    /// <summary>
    /// Created in Awake and advanced from Update, so callbacks registered on it progress only while
    /// this component updates.
    /// </summary>
    public GameTimer gameTimer;

    public SpriteRenderer sp;

    /// <summary>
    /// Renderer.material gives this renderer its own material instance, so the hit flash set on it
    /// does not change other enemies sharing the same material.
    /// </summary>
    public Material mat;

    public Transform hitTf;//受击点transForm

    public Transform attackTf;//攻击点

    protected virtual void Awake()
    {
        gameTimer = new GameTimer();
        ani = GetComponent<Animator>();
        body = GetComponent<Rigidbody2D>();
        sp = GetComponent<SpriteRenderer>();
        mat = sp.material;
        // Both points are located by child name; transform.Find returns null if the object has no
        // such child.
        attackTf = transform.Find("attack");
        hitTf = transform.Find("hit");

        // Subscribing here makes each instance listen for hits from the moment it wakes; OnDelete
        // is the matching unsubscribe.
        AddEvents();
    }

    public virtual void InitData(Dictionary<string,string> data)
    {
        // Expects the keys Id, Hp, Attack and Name; a missing key throws KeyNotFoundException, and
        // non-numeric Hp or Attack makes float.Parse throw.
        Id = data["Id"];
        MaxHp = float.Parse(data["Hp"]);
        CurHp = MaxHp;
        Attack = float.Parse(data["Attack"]);
        // The null-conditional calls skip the update when no boss HP UI exists.
        SingletonUI<BossHpUI>.Instance?.UpdateBossName(data["Name"]);
        SingletonUI<BossHpUI>.Instance?.UpdateBossHp(CurHp, MaxHp);
    }

    public virtual void AddEvents()
    {
        // The handler is registered together with this gameObject, and RemoveEvents passes the
        // same pair to undo it.
        EventManager.Instance.AddEvent(Defines.OnHitEvent, gameObject, Hit);
    }

    public virtual void RemoveEvents()
    {
        EventManager.Instance.RemoveEvent(Defines.OnHitEvent,gameObject,Hit);
    }

    public virtual void OnDelete()
    {
        RemoveEvents();
        // Events are removed before Destroy so the event manager no longer holds a Hit delegate
        // for a destroyed object.
        Destroy(gameObject);
    }

    // Start is called before the first frame update
    protected virtual void Start()
    {
    }

    // Update is called once per frame
    protected virtual void Update()
    {
        // Timer callbacks scheduled by states fire from here; in GeDouWang this runs before the
        // state machine update.
        gameTimer?.OnUpdate(Time.deltaTime);
    }

    /// <summary>
    /// 翻转LocalScale
    /// </summary>
    public virtual void Flip()
    {
        Vector3 flipVec = transform.localScale;
        // Negating scale x mirrors the sprite and its children, and IsRight then reads the new
        // sign.
        flipVec.x *= -1;
        transform.localScale = flipVec;
    }
    /// <summary>
    /// 判断是否接触地面
    /// </summary>
    /// <returns></returns>
    public virtual bool IsGround()
    {
        // The base version reports ground unconditionally; GeDouWang overrides it with a physics
        // overlap test.
        return true;
    }

    /// <summary>
    /// 判断面向右
    /// </summary>
    /// <returns></returns>
    public virtual bool IsRight()
    {
        // Mathf.Sign returns 1 for 0, so a zero x scale counts as facing right.
        return Mathf.Sign(transform.localScale.x)>0;
    }

    /// <summary>
    /// 移动默认右
    /// </summary>
    public virtual void Move()
    {
        Vector3 dir = IsRight() ? Vector3.right : Vector3.left;
        // Scaled by Time.deltaTime, so the speed is in units per second: MoveSpeed 15 moves 0.25
        // in a 1/60 frame.
        transform.Translate(Time.deltaTime * dir * MoveSpeed);
    }

    /// <summary>
    /// 根据速度移动
    /// </summary>
    /// <param name="speed"></param>
    public virtual void Move(float speed)
    {
        Vector3 dir = IsRight() ? Vector3.right : Vector3.left;
        transform.Translate(Time.deltaTime * dir * speed);
    }
    /// <summary>
    /// 按照自定义方向移动
    /// </summary>
    /// <param name="dir"></param>
    public virtual void Move(Vector3 dir)
    {
        transform.Translate(Time.deltaTime * dir * MoveSpeed);
    }
    /// <summary>
    /// 自定义方向移动速度
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="moveSpeed"></param>
    public virtual void Move(Vector3 dir, float moveSpeed)
    {
        transform.Translate(Time.deltaTime * dir * moveSpeed);
    }

    /// <summary>
    /// 添加一个水平方向力
    /// </summary>
    /// <param name="force"></param>
    public virtual void AddForce(float force,float time)
    {
        Vector2 dir = IsRight() ? Vector2.right : Vector2.left;
        // Impulse along the facing direction; a negative force pushes backwards, so facing right
        // with AddForce(-10, 0.4f) applies (-10, 0).
        body.AddForce(dir*force,ForceMode2D.Impulse);
        gameTimer.Register(time, () => {
            // After time, the whole velocity, vertical part included, is set to zero, which turns
            // the impulse into a short burst.
            body.velocity = Vector2.zero;
        });
    }

    public virtual void AddForce(Vector2 dir, float force, float time)
    {
        // dir is not normalized, so its length scales the impulse together with force.
        body.AddForce(dir * force, ForceMode2D.Impulse);
        gameTimer.Register(time, () => {
            body.velocity = Vector2.zero;
        });
    }

    /// <summary>
    /// 播放技能唤醒特效
    /// </summary>
    public void PlaySkill()
    {

    }

    /// <summary>
    /// 停止移动
    /// </summary>
    public void StopMove()
    {
        
    }

    /// <summary>
    /// 瞄准玩家
    /// </summary>
    public void LookAtPlayer()
    {
        // Without a player controller, facing is left unchanged.
        if(Singleton<GameFacade>.Instance.PlayerManager.pCtl!=null)
        {
            // A player at exactly the same x counts as left, so the enemy turns left.
            bool isRight = Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position.x > transform.position.x;
            if(isRight&&!IsRight())
            {
                Flip();
            }else if(!isRight&&IsRight())
            {
                Flip();
            }
        }
    }

    /// <summary>
    /// 未觉醒添加一个向前的力
    /// </summary>
    /// <param name="force"></param>
    public virtual void AddForceForward(float force)
    {
        // Unlike AddForce, no timer resets the velocity afterwards.
        if(IsRight())
        {
            body.AddForce(Vector3.right * force,ForceMode2D.Impulse);
        }else
        {
            body.AddForce(Vector3.left * force, ForceMode2D.Impulse);
        }
    }
    /// <summary>
    /// 获取与玩家方向
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPlayerDir()
    {
        // Unit-length direction from this enemy to the transform of the player's body.
        return (Singleton<GameFacade>.Instance.PlayerManager.pCtl.body.transform.position - transform.position).normalized;
    }

    /// <summary>
    /// 获取玩家坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPlayerPos()
    {
        if(Singleton<GameFacade>.Instance.PlayerManager.pCtl==null)
        {
            // With no player, the enemy's own position is returned.
            return transform.position;
        }
        return Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position;
    }

    /// <summary>
    /// 受击事件
    /// </summary>
    /// <param name="args"></param>
    public virtual void Hit(object args)
    {
        // GeDouWang subtracts damage and clamps HP to 0 before calling this, so the killing hit
        // increments the kill count. Because it ignores hits once in Die, the kill is counted
        // once.
        if (CurHp == 0)
        {
            PlayerProperty.Instance.Kill.Value += 1;
        }

        SimpleFactory.CreateEffect("hit06", transform.position);
        ShakeCamera();
        PlaySound("Sounds/enemy_hit_heavy");
        // args must format as an integer. The number shown is its negation, so 5 damage shows -5,
        // and non-integer text makes int.Parse throw.
        Singleton<GameFacade>.Instance.UIManager.ShowHitNum(hitTf, -int.Parse(args.ToString()));
        // The flash amount is set to 0.85 here and returned to 0 by HitEnd.
        mat.SetFloat("_FlashAmount", 0.85f);

        // Stopping earlier coroutines restarts the flash timer, so rapid hits keep the flash on
        // for 0.1 after the last one. It also stops any other coroutine running on this component.
        StopAllCoroutines();
        StartCoroutine(HitEnd());

    }

    protected IEnumerator HitEnd()
    {
        // WaitForSeconds uses scaled time, so at SlowSpeed's 0.2 scale the 0.1 flash lasts 0.5 in
        // real time.
        yield return new WaitForSeconds(0.1f);
        mat.SetFloat("_FlashAmount", 0f);
    }

    /// <summary>
    /// 获取与玩家距离2次
    /// </summary>
    /// <returns></returns>
    public virtual float GetDistancePlayer()
    {
        if(Singleton<GameFacade>.Instance.PlayerManager.pCtl==null)
        {
            // 9999 stands for "far away" when no player exists. Otherwise the result is squared: a
            // player 3 right and 4 up gives 25, not 5.
            return 9999;
        }
        return (Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position - transform.position).sqrMagnitude;
    }

    public virtual float GetDistancePlayer_X()
    {
        if (Singleton<GameFacade>.Instance.PlayerManager.pCtl == null)
        {
            return 9999;
        }
        // Horizontal gap only, ignoring height; states compare it against ranges such as 1, 1.5 or
        // 2.
        return Mathf.Abs(Singleton<GameFacade>.Instance.PlayerManager.pCtl.transform.position.x - transform.position.x);
    }


    public void CheckAttack(Vector2 size)
    {
        // Shortcut that checks the player mask with a box of the given size at attackTf.
        AttackCheck(this,attackTf.position,size,Defines.PlayerMask);
    }

    public void OnDieCallBack()
    {

        string levelId = Singleton<GameFacade>.Instance.SceneManager.GetCurrentLevelId();

        // The reward string is looked up by this enemy's Id under the ReWard key and passed to the
        // chest unchanged.
        string reward = SingleBase<GameConfig>.Instance.getEnemyById(Id)["ReWard"];

        TreasureBox box = SimpleFactory.CreateModel<TreasureBox>("baoxiang");
        // The chest is placed at the world origin, not at the enemy.
        box.transform.position = Vector3.zero;

        box.InitReWard(Id,reward);
    }
    /// <summary>
    /// 创建子弹
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="model"></param>
    /// <param name="pos"></param>
    /// <returns></returns>
    public virtual T CreateBullet<T>(string model,Vector3 pos,string soundSrc) where T:BulletBase
    {
        // The sound plays first, then the bullet is created from the model name and placed at pos;
        // callers set its direction, damage and speed afterwards.
        PlaySound(soundSrc);
        T bullet= SimpleFactory.CreateModel<T>(model);
        bullet.transform.position = pos;

        return bullet;
    }

    /// <summary>
    /// 减速
    /// </summary>
    /// <param name="time"></param>
    public void SlowSpeed(float time)
    {
        // Time.timeScale is global, so the slowdown affects the whole game, not just this enemy.
        Time.timeScale = 0.2f;

        // gameTimer runs on scaled deltaTime, so the delay is multiplied by the scale to last
        // about time in real seconds: time 1 registers 0.2, which at 0.2 scale takes 1 real
        // second.
        gameTimer.Register(time * Time.timeScale,()=> {
            Time.timeScale = 1;
        });
    }
}
