/*
 * One-message dialog: SetPopUI sets the text after the window opens, and BtnOk, its only wired
 * button, closes it through UIManager.
 */
using UnityEngine;

/* 
 * 提示框，点确定关闭
 */
public class PopUpUI : BaseUI, IModal
{
    public UILabel content;
    public UIZoomButton btnOk;

    protected override void Initialite()
    {
        content = Find<UILabel>("Content");
        btnOk = FindButton("BtnOk");
        base.Initialite();
    }

    public void SetPopUI(string text)
    {
        content.text = text;
    }

    protected override void ButtonClickHandler(GameObject gameObj)
    {
        UIManager.Close(this);
    }
}
