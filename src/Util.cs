/*
 * Static helpers for icon markup in text, a child lookup that gives null when the path finds
 * nothing, and greying whole widget trees.
 */
using System.Text.RegularExpressions;
using UnityEngine;

/* 
 * 工具
 */
public static class Util
{
    /// <summary>
    /// Turns each #name# into the [sprite=name] icon that UIRichText shows.
    /// </summary>
    public static string TranslateWildcard(string text)
    {
        // \w+ takes only letters, digits and underscores, so "#a b#" stays as text; "Gold #coin#
        // x5" becomes "Gold [sprite=coin] x5".
        return Regex.Replace(text, "#(\\w+)#", "[sprite=$1]");
    }
}

public static class ObjectUtil
{
    public static T Find<T>(string path, Transform parent) where T : Component
    {
        Transform t = parent.Find(path);
        return t == null ? null : t.GetComponent<T>();
    }
}

public static class Function
{
    public static void SetGray(GameObject go, bool gray)
    {
        // Inactive children are included; turning grey off sets white, so any earlier tint is
        // lost.
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            w.color = gray ? Color.gray : Color.white;
    }
}
