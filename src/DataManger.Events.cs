using System;
using System.Collections.Generic;

public partial class DataManger
{
    private readonly Dictionary<Type, Delegate> handlers = new();

    // 注册某类型数据的处理函数
    public void Register<T>(Action<T> handler)
    {
        handlers[typeof(T)] = Delegate.Combine(handlers.GetValueOrDefault(typeof(T)), handler);
    }

    // 把数据发给该类型的所有处理函数
    public void Send<T>(T value)
    {
        (handlers.GetValueOrDefault(typeof(T)) as Action<T>)?.Invoke(value);
    }
}
