/*
 * Base for views whose subclasses override the empty virtual hooks, while callers push state in
 * through data and selected.
 */
using UnityEngine;

/* 
 * UI 模板：Awake 时 Initialite，OnDestroy 时 Terminate；设置 data 调 OnDataChange，设置 selected 调 OnSelectChange
 */
public class UITemplate : MonoBehaviour
{
    private object mData;
    private bool mSelected;

    public object data
    {
        get { return mData; }
        set
        {
            // OnDataChange runs on every assignment, even of the same object, so setting data
            // again refreshes the view.
            mData = value;
            OnDataChange(value);
        }
    }

    public bool selected
    {
        get { return mSelected; }
        set
        {
            // Only a real change calls OnSelectChange; mSelected starts false, so setting false
            // first fires nothing.
            if (mSelected != value)
            {
                mSelected = value;
                OnSelectChange(value);
            }
        }
    }

    void Awake()
    {
        Initialite();
    }

    void OnDestroy()
    {
        Terminate();
    }

    protected virtual void Initialite() { }
    protected virtual void Terminate() { }
    protected virtual void OnDataChange(object data) { }
    protected virtual void OnSelectChange(bool value) { }
    protected virtual void ButtonClickHandler(GameObject gameObj) { }
}
