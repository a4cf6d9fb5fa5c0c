/*
 * Holds the player's movement state and runs a state machine with one reusable command object per
 * CommandType. ChangeCommand swaps the active command and calls its Do, and OnUpdate reads input,
 * ticks the timer, then updates that command. Event callbacks either buffer jump and roll requests
 * or trigger transitions directly, spending Power from PlayerProperty for skills that have a cost.
 * Commands write into motion, which OnFixedUpdate copies to the rigidbody each physics step;
 * Delete undoes the subscriptions the constructor makes.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 玩家类
/// </summary>
public class Player : ICharacter {
    /// 角色控制直接控制玩家行为
    public PlayerController ctl;
    /// 当前控制指令
    public CommandBase cmd;
    /// 前一个指令
    public CommandBase preCmd;
    public StateMachine<Player, UnDoCommandType> machine;
    /// 注册指令表驱动动作
    private Dictionary<CommandType, CommandBase> cmdDic;
    /// 控制器输入到移动
    public float Move_H = 0;
    /// <summary>
    /// Move copies this into motion.z, which is dropped when motion is assigned to the 2D
    /// rigidbody's velocity.
    /// </summary>
    public float Move_V = 0;
    /// 玩家角色的移动速度
    public float MoveSpeed = 3.5f;
    /// 玩家角色的跳跃高度
    public float JumpSpeed = 12;
    /// 玩家角色当前移动状态
    public Vector3 motion = Vector3.zero;
    /// 玩家角色受击方向
    public Vector2 hitDir;
    /// 时间注册机制解决动画起始和结束时间问题
    public GameTimer gameTimer;
    /// 玩家角色连招限制标志
    public bool isCombo;
    /// 玩家角色当前攻击数值
    public float Attack = 1;
    /// 玩家角色二段跳限制标志
    public bool canDoubleJump = true;
    /// 跳跃时间计数器
    public float JumpTimer;
    /// <summary>
    /// Input buffer length: a jump press stays valid in OnFixedUpdate for this many seconds.
    /// </summary>
    public float JumpDelay = 0.1f;
    /// 翻滚时间计数器
    public float RollDelay = 0.1F;
    /// <summary>
    /// Absolute time until which a roll press is honoured; set by onRollCallBack and cleared by
    /// CommandRoll.
    /// </summary>
    public float RollTimer;
    /// 离地后仍可起跳的时间计数器
    public float GraceTimer;
    /// <summary>
    /// Grace window length, refilled by Idle and Move while grounded and counted down only by Fall.
    /// </summary>
    public float GraceDelay=0.2f;
    /// <summary>
    /// Each command is created once and reused, so any per-state field must be reset in its Do.
    /// DoubleJump and Bullet get no entry, so they work through their events alone. No command is
    /// active until the caller invokes ChangeCommand, as PlayerController.Start does with Idle.
    /// </summary>
    public Player(PlayerController p) {
        ctl = p;
        gameTimer = new GameTimer();
        cmdDic = new Dictionary<CommandType, CommandBase>();
        cmdDic.Add(CommandType.Idle, new CommandIdle(this));
        cmdDic.Add(CommandType.Move, new CommandMove(this));
        cmdDic.Add(CommandType.Jump, new CommandJump(this));
        cmdDic.Add(CommandType.Fall, new CommandFall(this));
        cmdDic.Add(CommandType.Attack1, new CommandAttack1(this));
        cmdDic.Add(CommandType.Attack2, new CommandAttack2(this));
        cmdDic.Add(CommandType.Attack3, new CommandAttack3(this));
        cmdDic.Add(CommandType.Roll, new CommandRoll(this));
        cmdDic.Add(CommandType.Hit, new CommandHit(this));
        cmdDic.Add(CommandType.Die, new CommandDie(this));
        cmdDic.Add(CommandType.Dash, new CommandDash(this));
        cmdDic.Add(CommandType.WallSlide, new CommandWallSlide(this));
        motion = Vector3.zero;
        // Stats are read before events are bound, so later changes arrive through the update
        // callbacks.
        initPro();
        AddEvents();
        //技能变化时重新注册技能事件
        PlayerProperty.Instance.updateSkillAction =()=>{
            RemoveSkillEvents();
            AddSkillEvents();
        };
    }

    private void initPro() {
        Attack = PlayerProperty.Instance.Attack.Value;
        MoveSpeed = PlayerProperty.Instance.GetMoveSpeed();
        JumpSpeed = PlayerProperty.Instance.GetJumpSpeed();
    }

    /// <summary>
    /// Reverses the constructor's setup: it unsubscribes, clears the skill-change hook, then
    /// destroys the controller's GameObject.
    /// </summary>
    public void Delete() {
        RemoveEvents();
        PlayerProperty.Instance.updateSkillAction = null;
        GameObject.Destroy(ctl.gameObject);
    }
    /// <summary>
    /// Unknown types are ignored and leave cmd and preCmd unchanged. preCmd keeps the outgoing
    /// state so onJumpCallBack can spot a fall that began from a wall slide. Do runs immediately,
    /// so callers that must cancel the old state call Break first.
    /// </summary>
    public void ChangeCommand(CommandType cmdType) {
        if (cmdDic.ContainsKey(cmdType)) {
            preCmd = cmd;
            cmd = cmdDic[cmdType];
            cmd.Do();
        }
    }
    /// <summary>
    /// Cancels pending timer callbacks, such as CommandHit's delayed return to Idle, then breaks
    /// and clears the current command; callers follow it with ChangeCommand.
    /// </summary>
    public void Break() {
        gameTimer.Break();
        if (cmd != null) {
            cmd.Break();
            cmd = null;
        }
    }
    /// <summary>
    /// The hit event is bound to this player's GameObject, while the rest are global listeners. The
    /// stat delegates keep Attack, JumpSpeed and MoveSpeed in sync with PlayerProperty.
    /// </summary>
    public void AddEvents() {
        EventManager.Instance.AddEvent(Defines.OnHitEvent, ctl.gameObject, Hit);
        EventManager.Instance.AddEventListener(Defines.OnJumpEvent, onJumpCallBack);
        EventManager.Instance.AddEventListener(Defines.OnRollEvent, onRollCallBack);
        EventManager.Instance.AddEventListener(Defines.OnAttackEvent, onAttackCallBack);
        EventManager.Instance.AddEventListener(Defines.OnTalkEvent, onTalkCallBack);
        PlayerProperty.Instance.Attack.delegateMethod+=updateAttackCallback;
        PlayerProperty.Instance.JumpSpeed.delegateMethod+=updateJumpSpeedCallback;
        PlayerProperty.Instance.MoveSpeed.delegateMethod+=updateMoveSpeedCallback;
        AddSkillEvents();
    }

    /// <summary>
    /// Listens only for the skills the player currently owns.
    /// </summary>
    public void AddSkillEvents() {
        _TryAddEvents(CommandType.Dash,Defines.OnDashEvent,onDashCallBack);
        _TryAddEvents(CommandType.DoubleJump,Defines.OnDoubleJumpEvent,onDoubleJumpCallBack);
        _TryAddEvents(CommandType.WallSlide,Defines.OnWallSlideEvent,onWallSlideCallBack);
        _TryAddEvents(CommandType.Bullet,Defines.OnBulletEvent,onCreateBulletCallBack);
    }
    public void RemoveEvents() {
        EventManager.Instance.RemoveEvent(Defines.OnHitEvent, ctl.gameObject, Hit);
        EventManager.Instance.RemoveEventListener(Defines.OnJumpEvent, onJumpCallBack);
        EventManager.Instance.RemoveEventListener(Defines.OnRollEvent, onRollCallBack);
        EventManager.Instance.RemoveEventListener(Defines.OnAttackEvent, onAttackCallBack);
        EventManager.Instance.RemoveEventListener(Defines.OnTalkEvent, onTalkCallBack);
        PlayerProperty.Instance.Attack.delegateMethod-=updateAttackCallback;
        PlayerProperty.Instance.JumpSpeed.delegateMethod-=updateJumpSpeedCallback;
        PlayerProperty.Instance.MoveSpeed.delegateMethod-=updateMoveSpeedCallback;
        RemoveSkillEvents();
    }
 
    public void RemoveSkillEvents() {
        _TryRemoveEvents(CommandType.Dash,Defines.OnDashEvent,onDashCallBack);
        _TryRemoveEvents(CommandType.DoubleJump,Defines.OnDoubleJumpEvent,onDoubleJumpCallBack);
        _TryRemoveEvents(CommandType.WallSlide,Defines.OnWallSlideEvent,onWallSlideCallBack);
        _TryRemoveEvents(CommandType.Bullet,Defines.OnBulletEvent,onCreateBulletCallBack);
    }
    private void updateAttackCallback(float val) {
        Attack=val;
    }
    private void updateJumpSpeedCallback(float val) {
        JumpSpeed=val;
    }
    private void updateMoveSpeedCallback(float val) {
        MoveSpeed=val;
    }
    private void _TryAddEvents(CommandType type,string eventName,EventCallback callback) {
        if (PlayerProperty.Instance.HasSkill(type)) {
            EventManager.Instance.AddEventListener(eventName,callback);
        }
    }
    /// <summary>
    /// Removal skips the ownership check, so a listener added before a skill was lost is still
    /// detached.
    /// </summary>
    private void _TryRemoveEvents(CommandType type ,string eventName,EventCallback callback) {
        EventManager.Instance.RemoveEventListener(eventName,callback);
    }
    /// <summary>
    /// A press always refreshes the jump buffer. It jumps at once from a wall slide, from a fall
    /// that began on a wall, or, unless dead, while the grace window is open. After walking off a
    /// ledge, GraceTimer starts at 0.2 and Fall lowers it, so a press about 0.15 s later still
    /// jumps. A press made mid-fall is left to OnFixedUpdate, which fires it on landing.
    /// </summary>
    private void onJumpCallBack(object args) {
        //记录跳跃的延迟时间
        JumpTimer = Time.time + JumpDelay;
        //跳跃执行事件修改状态Command
        if (cmd is CommandWallSlide ||(cmd is CommandFall&&preCmd is CommandWallSlide)) {
            Break();//当前动作暂停
            DoJump();
            ChangeCommand(CommandType.Jump);
        }else if(!(cmd is CommandDie)&&GraceTimer>0){
            Break();//当前动作暂停
            DoJump();
            ChangeCommand(CommandType.Jump);
        }
    }
    /// <summary>
    /// Works only from Jump or Fall while off the ground, and only once until Idle restores
    /// canDoubleJump.
    /// </summary>
    private void onDoubleJumpCallBack(object args) {
        if (cmd is CommandJump||cmd is CommandFall) {
            if (canDoubleJump&&!IsGround()) {
                canDoubleJump=false;
                Break();//当前动作暂停
                DoJump();
                ChangeCommand(CommandType.Jump);
            }
        }
    }
    /// <summary>
    /// Entered only on request from Fall, while off the ground and touching a wall.
    /// </summary>
    private void onWallSlideCallBack(object args) {
        if (cmd is CommandFall&&!IsGround()&&IsWall()) {
            Break();//当前动作暂停
            ChangeCommand(CommandType.WallSlide);
        }
    }
    /// <summary>
    /// Spends the Bullet skill's Power and fires toward the facing side. Damage is half of Attack
    /// plus one, floored: Attack 5 gives floor(3.5) = 3.
    /// </summary>
    private void onCreateBulletCallBack(object args) {
        if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Bullet)) {
            PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Bullet);
            PlayerBullet bullet = SimpleFactory.CreateModel<PlayerBullet>("circleBullet");
            bullet.Init((int)Mathf.Sign(ctl.transform.localScale.x));
            bullet.transform.position=ctl.attackTf.position;
            bullet.Attack=Mathf.FloorToInt((Attack/2.0f)+1.0f);
        }else{
            Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
        }
        
    }
    /// <summary>
    /// Only buffers the request; OnFixedUpdate decides whether the roll starts.
    /// </summary>
    private void onRollCallBack(object args) { 
        RollTimer = Time.time + RollDelay;
    }
    /// <summary>
    /// Dash is an air action: it needs Jump or Fall and enough Power, which is spent before the
    /// switch.
    /// </summary>
    private void onDashCallBack(object args) {
        if (cmd is CommandJump||cmd is CommandFall) {
            if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Dash)) {
                PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Dash);
                Break();
                ChangeCommand(CommandType.Dash);
            }else{
                Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
            }
        }
    }
    /// <summary>
    /// Combo chain: Idle, Move, Jump or Fall start Attack1, and Attack1 or Attack2 advance to the
    /// next hit only while isCombo is set. Each step checks and spends its own Power cost, and
    /// presses in any other state are ignored.
    /// </summary>
    private void onAttackCallBack(object args) {
        //在空闲、跳跃，移动状态刷新到第一掌状态
        if (cmd is CommandIdle || cmd is CommandMove || cmd is CommandJump||cmd is CommandFall)
        {
            if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Attack1)) {
                PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Attack1);
                Break();//当前动作暂停
                ChangeCommand(CommandType.Attack1);
            }else{
                Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
            }
        }
        //攻击1状态（第一掌）且能Combo时,刷新为第二掌
        else if (cmd is CommandAttack1 && isCombo) {
            if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Attack2)) {
                PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Attack2);
                Break();//当前动作暂停
                ChangeCommand(CommandType.Attack2);
            }else{
                Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
            }
        }
        //攻击2状态（第二掌）且能Combo时,刷新为第三掌
        else if (cmd is CommandAttack2 && isCombo) {
            if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Attack3)) {
                PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Attack3);
                Break();//当前动作暂停
                ChangeCommand(CommandType.Attack3);
            }else{
                Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
            }
        }
    }
    private void onTalkCallBack(object args) { }
    /// <summary>
    /// 角色Update，调取计时器
    /// </summary>
    public void OnUpdate() {
        OnInputCtl();
        gameTimer?.OnUpdate(Time.deltaTime);
        cmd?.OnUpdate();
    }
    public void OnInputCtl() {
        // An on-screen controller, when present, replaces the keyboard axes.
        if (SingletonUI<ControllerUI>.Instance!=null) {
            Move_H = SingletonUI<ControllerUI>.Instance.H;
            Move_V = SingletonUI<ControllerUI>.Instance.V;
        }else{
            Move_H = Input.GetAxisRaw(Defines.Horizontal);
            Move_V = Input.GetAxisRaw(Defines.Vertical);
        }//注入移动输入
    } 
    /// <summary>
    /// Consumes buffered jump and roll requests against the ground state, then pushes motion to the
    /// rigidbody, overwriting any velocity set on the body elsewhere each physics step.
    /// </summary>
    public void OnFixedUpdate() {
        //1.判断是否需要跳跃如果时间够了
        if (JumpTimer>Time.time&&IsGround()) {
            // 执行跳跃命令
            if (cmd is CommandIdle || cmd is CommandMove || cmd is CommandAttack1 || cmd is CommandAttack2 
                || cmd is CommandAttack3) {
                // A buffered press fires only when grounded and in a ground or attack state, so a
                // jump can cancel an attack.
                Break();//当前动作暂停
                ctl.CreateEffect(ctl.checkGroundTf.position,"jump"); 
                DoJump();
                ChangeCommand(CommandType.Jump);
            }
        }
            //2.判断是否需要翻滚函数
        if (RollTimer>Time.time&&IsGround()) {
            if (cmd is CommandIdle || cmd is CommandMove || cmd is CommandAttack1 || cmd is CommandAttack2 || cmd is CommandAttack3) {
                if (PlayerProperty.Instance.Power.Value>=GetSkillPower(CommandType.Roll)) {
                    if (IsGround()) {
                        PlayerProperty.Instance.Power.Value-=GetSkillPower(CommandType.Roll);
                        Break();//当前动作暂停
                        ChangeCommand(CommandType.Roll);
                    }
                }else{
                    // A failed Power check drops the buffered roll, so the tip appears once rather
                    // than every step.
                    RollTimer = 0;
                    Singleton<GameFacade>.Instance.UIManager.ShowTipTxt(ctl.bodyTf,"体力不足");
                }
            }
        }
        //同步motion给rigidbody
        ctl.body.velocity=motion;
    }
    /// <summary>
    /// 跳跃方法，这儿直接操作运动对象的motion，让它具有Y轴速度
    /// </summary>
    public void DoJump() {
        // Vertical speed is replaced, not added to, so a double jump starts at full JumpSpeed even
        // while falling.
        motion.y = 0;
        motion.y += JumpSpeed;//对motion的y进行设置将motion参数传递到rigidbody
    }
    /// <summary>
    /// 角色方法，在command中控制移动的时候直接调用这里，把motion修改下
    /// </summary>
    public void Move() {
        motion.x = Move_H * MoveSpeed;
        motion.z = Move_V * MoveSpeed;
    }
    public void Move(float speed) {
        motion.x = Move_H * speed;
        motion.z = Move_V * speed;
    }
    public void StopMove() {
        motion.x = 0;
        motion.y = 0;
        motion.z = 0;
    }

    public void PlaySkill() {
        
    }
    /// <summary>
    /// 角色是否面向右
    /// </summary>
    public bool IsRight() {
        // Facing is stored in the sign of localScale.x; Flip negates it and bullets read the same
        // sign for their direction.
        return Mathf.Sign(ctl.transform.localScale.x)>0;
    }
    /// <summary>
    /// 角色翻转切换面向，直接乘以负的scale
    /// </summary>
    public void Flip() {
        Vector3 s = ctl.transform.localScale;
        s.x *= -1;
        ctl.transform.localScale = s;
    }
    /// <summary>
    /// 角色播放动画，调用controller的ani的play确定状态
    /// </summary>
    public void PlayAni(string name) {
        ctl.ani.Play(name);
    }
    /// <summary>
    /// 角色是否在地面调用，来自控制器
    /// </summary>
    public bool IsGround() {
        return ctl.col.onGround;
    }
    /// <summary>
    /// 角色是否在墙面上，来自控制器
    /// </summary>
    public bool IsWall() {
        return ctl.col.onWall;
    }
    /// <summary>
    /// 角色扣血
    /// </summary>
    /// <param name="args"></param>
    public void Hit(object args) { 
        //hit状态死亡状态的时候不进行操作直接返回
        if (cmd is CommandHit || cmd is CommandDie || cmd is CommandRoll || cmd is CommandDash) {
            return;
        }
        ctl.PlaySound("Sounds/player_hit_heavy",false);
        //判断扣除血量
        BaseActor actor = args as BaseActor;
        // 计算击退方向
        hitDir = ((Vector2)(ctl.transform.position - actor.transform.position)).normalized;
        //被击中，根据攻击者的攻击值扣除hp
        PlayerProperty.Instance.Hp.Value -= actor.Attack;
        //死亡判断
        if (PlayerProperty.Instance.Hp.Value <= 0) {
            ctl.ShakeCamera();
            Break();//死亡需要加强动作的优先级，抑制Hit导致的播放，把除了Hit的状态都停止了
            PlayerProperty.Instance.Hp.Value = 0;
            PlayerProperty.Instance.Die.Value += 1;
            ChangeCommand(CommandType.Die);
        } else {
            // With the SuperArmor buff, damage still applies, but only a 0.2 s outline flash plays
            // and the current state continues.
            if (PlayerProperty.Instance.buffDic.ContainsKey("SuperArmor")) {
                ctl.SetMatFloat("_lineWidth",0.5f,0.2f);
                return;
            }
            ctl.ShakeCamera();
            Break();
            ChangeCommand(CommandType.Hit);
        }
    }
    /// <summary>
    /// A skill with no data costs 0; otherwise its Power field is parsed as a float.
    /// </summary>
    public float GetSkillPower(CommandType type) {
        Dictionary<string,string> data = ctl.GetSkillData(type);
        if (data==null) {
            return 0;
        }
        return float.Parse(data["Power"]);
    }
}
