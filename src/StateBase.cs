using UnityEngine;

/// <summary>
/// 状态基类
/// </summary>
/// <typeparam name="T">状态</typeparam>
public class StateBase<T>
{
    /// <summary>
    /// 进入状态
    /// </summary>
    /// <param name="target"></param>
    public virtual void Enter(T target)
    {

    }
    /// <summary>
    /// 状态在这里执行
    /// </summary>
    /// <param name="target"></param>
    public virtual void Execute(T target)
    {

    }
    /// <summary>
    /// 退出状态
    /// </summary>
    /// <param name="target"></param>
    public virtual void Exit(T target)
    {

    }
}
