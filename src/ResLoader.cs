using UnityEngine;

public static class ResLoader
{
    // 从 Resources 加载资源
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    // 从 Prefabs/<类型名> 实例化，没有预制体时新建挂载该组件的物体
    public static GameObject CreateGameObject(System.Type type)
    {
        GameObject prefab = Resources.Load<GameObject>("Prefabs/" + type.Name);
        if (prefab != null)
            return Object.Instantiate(prefab);
        GameObject go = new GameObject(type.Name);
        go.AddComponent(type);
        return go;
    }
}
