/*
 * Shows one line of text on its label for two seconds. A new showTips call replaces the text and
 * restarts the timer, and Update hides the label once Time.time reaches hideTime.
 */
using UnityEngine;

/* 
 * 飘字提示，显示 2 秒
 */
public class AwardTipsManager : MonoBehaviour
{
    public static AwardTipsManager instance;
    public UILabel label;
    private float hideTime;

    void Awake()
    {
        instance = this;
        label = GetComponent<UILabel>();
        label.enabled = false;
    }

    public void showTips(string text)
    {
        label.text = text;
        label.enabled = true;
        hideTime = Time.time + 2f;
    }

    void Update()
    {
        if (label.enabled && Time.time >= hideTime)
            label.enabled = false;
    }
}
