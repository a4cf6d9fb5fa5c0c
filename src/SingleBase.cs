/*
 * Eager singleton: one T is built when the type is first used, and after OnDestroy, Instance
 * returns null.
 */
using UnityEngine;

public abstract class SingleBase<T> where T : class, new()
{
    protected SingleBase()
    {
    }

    public virtual void OnDestroy()
    {
        instance = null;
    }

    public virtual void Init()
    {
    }

    private static T instance = new T();

    public static T Instance
    {
        get
        {
            return instance;
        }
    }
}
