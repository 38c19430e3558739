/*
 * Help dialog. Initialite finds the background, label and close button, Init moves the window to
 * the anchor's local position and sizes the background and label, and a click on the wired button
 * closes the window.
 */
using UnityEngine;

/* 
 * 说明窗口，放在按钮旁，点击关闭
 */
public class AdventureHelpWindow : BaseUI, IModal
{
    public UISprite background;
    public UILabel content;
    public UIZoomButton btnClose;

    protected override void Initialite()
    {
        background = Find<UISprite>("Background");
        content = Find<UILabel>("Background/Content");
        btnClose = FindButton("BtnClose");
        base.Initialite();
    }

    public void Init(BoxCollider anchor, string text, int width, int height, int labelWidth)
    {
        transform.localPosition = anchor.transform.localPosition;
        background.width = width;
        background.height = height;
        content.width = labelWidth;
        content.text = text;
    }

    protected override void ButtonClickHandler(GameObject gameObj)
    {
        UIManager.Close(this);
    }
}
