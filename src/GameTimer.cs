/*
 * Holds one-shot countdowns. OnUpdate advances each one by dt and drops those that fired, walking
 * backward so RemoveAt skips none. Break cancels all pending callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTimer
{

    private List<GameTimerData> timeArr;

    public GameTimer()
    {
        timeArr = new List<GameTimerData>();
    }

    public void Register(float t, System.Action cb)
    {
        var timerData = new GameTimerData(t, cb);
        this.timeArr.Add(timerData);
    }


    public void OnUpdate(float dt)
    {
        for (int i = timeArr.Count - 1; i >= 0; i--)
        {
            if (this.timeArr[i].OnUpdate(dt))
            {
                timeArr.RemoveAt(i);
            }
        }
    }

    public void Break()
    {
        timeArr.Clear();
    }

}
