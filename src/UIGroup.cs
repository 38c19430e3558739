/*
 * Collects its direct children in sibling order, once, in Awake; children added later are not in
 * items.
 */
using System.Collections.Generic;
using UnityEngine;

/* 
 * 一组子物体，按顺序
 */
public class UIGroup : MonoBehaviour
{
    public List<GameObject> items = new List<GameObject>();

    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
            items.Add(transform.GetChild(i).gameObject);
    }
}
