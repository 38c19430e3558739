/*
 * Base for table rows, the profile and server replies, filled by name from a SimpleJSON node.
 * CopyValue walks the target's public instance fields and converts each present key to the field's
 * type. Nested Data fields and List of Data fields are built through Create, which calls SetData
 * on a new instance, so whole trees fill recursively. Input that is not a JSONNode leaves the
 * object unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using SimpleJSON;

/* 
 * 数据基类：从JSON复制同名字段
 */
public class Data
{
    public object root;

    public virtual void SetData(object data)
    {
        CopyValue(data, this);
    }

    /// <summary>
    /// Copies each public field of to whose name is a key of the JSON node from.
    /// </summary>
    public static void CopyValue(object from, object to)
    {
        JSONNode node = from as JSONNode;
        if (node == null)
            return;
        foreach (FieldInfo f in to.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            JSONNode v = node[f.Name];
            Type t = f.FieldType;
            if (v is null)
                continue;
            // Only the types below are filled; fields of any other type, such as List<ItemType>,
            // keep their current value.
            if (t == typeof(int))
                f.SetValue(to, v.AsInt);
            else if (t == typeof(float))
                f.SetValue(to, v.AsFloat);
            else if (t == typeof(string))
                f.SetValue(to, v.Value);
            else if (t == typeof(bool))
                f.SetValue(to, v.AsBool);
            else if (t == typeof(JSONNode))
                f.SetValue(to, v);
            else if (typeof(Data).IsAssignableFrom(t))
                f.SetValue(to, Create(t, v));
            else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && typeof(Data).IsAssignableFrom(t.GetGenericArguments()[0]))
            {
                // A fresh list replaces whatever the field held, and its elements keep JSON array
                // order.
                IList list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < v.Count; i++)
                    list.Add(Create(t.GetGenericArguments()[0], v[i]));
                f.SetValue(to, list);
            }
        }
    }

    static Data Create(Type t, JSONNode node)
    {
        // The type needs a public parameterless constructor, or Activator cannot build it.
        Data d = (Data)Activator.CreateInstance(t);
        d.SetData(node);
        return d;
    }
}
