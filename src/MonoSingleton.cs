/*
 * Generic MonoBehaviour singleton. Instance returns the cached object, otherwise the first one
 * found in the scene, otherwise one created through ResLoader. Awake calls the OnStart hook, which
 * subclasses override for setup.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public bool global = false;

    private static T instance;

    public static T Instance
    {
        get
        {
            // 1. 先看自身有没有
            if (instance != null)
                return instance;

            // 2. 从场景里找
            instance = FindObjectOfType(typeof(T)) as T;
            // The found object stays cached, so later calls skip the scene search.
            if (instance != null)
                return instance;

            // 3. 从预制体里加载
            instance = ResLoader.CreateGameObject(typeof(T)).GetComponent<T>();
            if (instance != null)
                return instance;

            return null;
        }
    }

    // 唤醒时初始化
    void Awake()
    {
        OnStart();
    }

    protected virtual void OnStart()
    {

    }

}
