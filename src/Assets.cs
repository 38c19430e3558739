/*
 * Passes straight through to Resources.Load and is used alike for tables, prefabs and text assets.
 */
using UnityEngine;

/* 
 * 资源加载
 */
public static class Assets
{
    public static Object Load(string path)
    {
        return Resources.Load(path);
    }
}
