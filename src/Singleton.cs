/*
 * Shares one T per type, created through Activator's parameterless constructor.
 */
using System;

public class Singleton<T>
{
    private static readonly T m_instance = Activator.CreateInstance<T>();
    public static T Instance => m_instance;
}
