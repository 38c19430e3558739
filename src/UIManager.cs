/*
 * The static root must be set before any Open; Open returns the new window's top-level T, or null
 * if its top object lacks one.
 */
using UnityEngine;

/* 
 * 窗口管理：Open 在 UI 根下创建 Prefabs/Gui/<类名>，Close 销毁
 */
public static class UIManager
{
    public static Transform root;

    public static T Open<T>() where T : Component
    {
        GameObject window = NGUITools.AddChild(root.gameObject, Assets.Load("Prefabs/Gui/" + typeof(T).Name) as GameObject);
        return window.GetComponent<T>();
    }

    public static void Close(Component window)
    {
        Object.Destroy(window.gameObject);
    }
}
