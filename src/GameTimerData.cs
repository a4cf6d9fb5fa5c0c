/*
 * One countdown: OnUpdate subtracts dt, and at zero or below it invokes the callback and returns
 * true. For example, 1.0 with dt 0.6 fires on the second call.
 */
using UnityEngine;


public class GameTimerData
{
    private System.Action callback;
    private float time;

    public GameTimerData(float t, System.Action callback)
    {
        this.callback = callback;
        this.time = t;
    }

    /// <summary>
    /// true 结束
    /// </summary>
    /// <param name="dt"></param>
    /// <returns></returns>
    public bool OnUpdate(float dt)
    {
        this.time -= dt;
        if (this.time <= 0)
        {
            callback();
            return true;
        }
        return false;
    }
}
