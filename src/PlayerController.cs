/*
 * Unity component that gathers the player's sprite, body, animator and collision check in Awake,
 * creates the Player in Start after resetting PlayerProperty, and forwards Update and FixedUpdate
 * to it. It also looks up skill configuration and runs box-shaped melee hit checks for the attack
 * commands.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 角色控制器类，规定了角色类的接口和生命周期
/// </summary>
public class PlayerController : BaseActor {
    /// 角色精灵
    public SpriteRenderer sp;
    /// 角色刚体
    public Rigidbody2D body;
    /// 角色动画器
    public Animator ani;
    public Transform checkGroundTf;
    /// 玩家角色
    public Player pl;
    /// 攻击触发点
    public Transform attackTf;
    /// 碰撞检测
    public Collision col;
    public Transform bodyTf;
    /// <summary>
    /// Child transforms are found by name, and a missing child leaves its field null.
    /// </summary>
    private void Awake() {
        sp=GetComponent<SpriteRenderer>();
        body = GetComponent<Rigidbody2D>();
        ani = GetComponent<Animator>();
        col = GetComponent<Collision>();
        checkGroundTf=transform.Find("checkGround");
        attackTf=transform.Find("attack");
        bodyTf=transform.Find("body");
    }
    private void Start() {
        PlayerProperty.Instance.Reset();
        pl = new Player(this);              
        // The Player starts with no command, so Idle is set here to give OnUpdate a state to run.
        pl.ChangeCommand(CommandType.Idle); //controller stand by IdleCmd
    }
    private void Update() {
        pl?.OnUpdate();//调取Player的Update操作刷新计时器
        PlayerProperty.Instance.Update();
    }
    /// <summary>
    /// StopAllCoroutines cancels any earlier flash so the newest reset time wins, though it also
    /// stops every other coroutine on this component.
    /// </summary>
    public void SetMatFloat(string name,float val,float t) {
        StopAllCoroutines();
        StartCoroutine(SetMatFloatCo(name,val,t));
    }
    private IEnumerator SetMatFloatCo(string name,float val,float t) {
        sp.material.SetFloat(name,val);
        yield return new WaitForSeconds(t);
        sp.material.SetFloat(name,0);
    }
    private void FixedUpdate() {
        pl?.OnFixedUpdate();//将motion赋给rigidbody
        

    }
    /// <summary>
    /// Looks up the skill id in PlayerProperty.data by the CommandType's name; null means the
    /// player has no such skill.
    /// </summary>
    public Dictionary<string, string> GetSkillData(CommandType type) {
        if (PlayerProperty.Instance.data.ContainsKey(type.ToString())) {
            string id = PlayerProperty.Instance.data[type.ToString()];
            return SingleBase<GameConfig>.Instance.getSkillById(id);
        }
        return null;
    }

    /// <summary>
    /// Size and Sound are colon-separated pairs: Size "1.5:0.8" gives a 1.5 by 0.8 box, and Sound
    /// "0.2:slash" plays slash 0.2 s later. Damage is the skill's Attack plus the player's Attack,
    /// and every non-trigger enemy collider in the box receives one hit event.
    /// </summary>
    public void CheckSkillAttack(CommandType type) {
        Dictionary<string,string> skillData = GetSkillData(type);
        if (skillData!=null) {
            string[] arr = skillData["Size"].Split(':');
            Vector2 size = new Vector2(float.Parse(arr[0]),float.Parse(arr[1]));
            string[] soundArr = skillData["Sound"].Split(':');
            pl.gameTimer.Register(float.Parse(soundArr[0]),()=>{
                PlaySound(soundArr[1],false);
            });
            float damage = int.Parse(skillData["Attack"]);
            damage+=pl.Attack;
            Collider2D[] cols = Physics2D.OverlapBoxAll(attackTf.position, size, 0, Defines.EnemyMask);
            for(int i=0; i < cols.Length; i++)
            {   
                if(!cols[i].isTrigger)
                {
                    EventManager.Instance.PostEvent(cols[i].gameObject, Defines.OnHitEvent, damage);
                }
            }
        }
    }
}
