/*
 * Finite state machine for one target, with states registered under T2 keys. SetCurrentState
 * enters the first state without exiting anything. ChangeState exits the current state, keeps it
 * as Previous, then enters the new one. OnUpdate runs the current state's Execute once per call.
 */
using System.Collections.Generic;

public class StateMachine<T1, T2>
{
    private T1 target;
    private StateBase<T1> current_state;
    private StateBase<T1> pre_state;
    private Dictionary<T2, StateBase<T1>> dic;
    public StateMachine(T1 target)
    {
        dic = new Dictionary<T2, StateBase<T1>>();
        this.target = target;
        current_state = null;
        pre_state = null;
    }
    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="type"></param>
    /// <param name="state"></param>
    public void AddState(T2 type, StateBase<T1> state)
    {
        // Dictionary.Add throws if a state is already registered under this key.
        dic.Add(type, state);
    }

    /// <summary>
    /// 设置当前状态
    /// </summary>
    /// <param name="type"></param>
    public void SetCurrentState(T2 type)
    {
        // An unregistered key throws KeyNotFoundException.
        SetCurrentState(dic[type]);
    }
    /// <summary>
    /// 切换状态
    /// </summary>
    /// <param name="type"></param>
    public void ChangeState(T2 type)
    {
        ChangeState(dic[type]);
    }
    /// <summary>
    ///  设置当前状态
    /// </summary>
    /// <param name="current"></param>
    public void SetCurrentState(StateBase<T1> current)
    {
        current_state = current;
        current_state.Enter(target);
    }
    /// <summary>
    ///  切换状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangeState(StateBase<T1> state)
    {
        // Requires a current state set via SetCurrentState first, since current_state starts null.
        current_state.Exit(target);
        pre_state = current_state;
        current_state = state;
        current_state.Enter(target);
    }

    public void OnUpdate()
    {
        // Before any state is set, updates do nothing.
        if (current_state != null)
        {
            current_state.Execute(target);
        }
    }
    /// <summary>
    /// 得到现有状态
    /// </summary>
    public StateBase<T1> Current { get { return current_state; } }
    /// <summary>
    ///  得到之前的状态
    /// </summary>
    public StateBase<T1> Previous { get { return pre_state; } }
}
