/*
 * Plain singleton, not a MonoBehaviour, whose one instance is created by the static initializer
 * with new T().
 */
using UnityEngine;

public class Singleton<T> where T : new()
{
    private static T instance = new T();

    public static T Instance
    {
        get
        {
            return instance;
        }
    }
}
