/*
 * Window base that binds named child controls to fields and routes button clicks to one handler.
 * Each subclass's Initialite finds its own controls relative to the window's transform, then calls
 * base.Initialite, which finds Title and continues into UITemplate. FindButton returns the button
 * and also makes ButtonClickHandler its onClick, so all buttons of a window share one handler that
 * receives the clicked GameObject. Start localizes the title only when a subclass has set titleStr
 * before Start runs. The three Base*UI classes hold the controls of the devil store, zodiac and
 * delete-friend windows.
 */
using UnityEngine;

/* 
 * 窗口基类：按子节点名找控件，按钮点击交给 ButtonClickHandler，标题显示 Localization.Get(titleStr)
 */
public class BaseUI : UITemplate
{
    protected string titleStr;
    public UILabel title;

    protected override void Initialite()
    {
        title = Find<UILabel>("Title");
        base.Initialite();
    }

    void Start()
    {
        if (title != null && titleStr != null)
            title.text = Localization.Get(titleStr);
    }

    /// <summary>
    /// Paths are relative to this window and use '/' for deeper children, e.g. "Buff/LifeValue".
    /// </summary>
    protected T Find<T>(string path) where T : Component
    {
        return ObjectUtil.Find<T>(path, transform);
    }

    protected UIZoomButton FindButton(string path)
    {
        UIZoomButton btn = Find<UIZoomButton>(path);
        // This assigns rather than adds, so a later FindButton on the same path replaces any
        // earlier onClick.
        UIEventListener.Get(btn.gameObject).onClick = ButtonClickHandler;
        return btn;
    }
}

public class BaseDevilStoreUI : BaseUI
{
    public UIGroup items;
    public UILabel freeRefresh;
    public UILabel luckyNumber;
    public UILabel timeInfo;
    public UIZoomButton btnRefresh;
    public UIRichText btnText;
    public UIZoomButton btnDes;

    protected override void Initialite()
    {
        items = Find<UIGroup>("Items");
        freeRefresh = Find<UILabel>("FreeRefresh");
        luckyNumber = Find<UILabel>("LuckyNumber");
        timeInfo = Find<UILabel>("TimeInfo");
        btnRefresh = FindButton("BtnRefresh");
        btnText = Find<UIRichText>("BtnRefresh/BtnText");
        btnDes = FindButton("BtnDes");
        base.Initialite();
    }
}

public class BaseZodiacUI : BaseUI
{
    /// <summary>
    /// new hides the component's inherited name, so inside these classes name means the Name label,
    /// not the object's name.
    /// </summary>
    public new UILabel name;
    public UILoopDraggablePanel zodiacList;
    public UIZoomButton btnLeft;
    public UIZoomButton btnRight;
    public UIZoomButton btnDes;
    public UIZoomButton btnRePos;
    public UILabel cDValue;
    public UILabel zodiacValue;
    public UILabel requireValue;
    public UILabel propertyValue;
    public UILabel lifeValue;
    public UILabel attackValue;
    public UILabel defenseValue;
    public UILabel skillAttackValue;
    public UILabel skillDefenseValue;
    public UILabel element1Value;
    public UILabel element2Value;
    public UILabel element3Value;
    public UILabel element4Value;
    public UILabel element5Value;
    public UILabel element6Value;
    public UILabel element7Value;
    public UILabel element8Value;
    public UILabel element9Value;
    public UILabel element10Value;

    protected override void Initialite()
    {
        name = Find<UILabel>("Name");
        zodiacList = Find<UILoopDraggablePanel>("ZodiacList");
        btnLeft = FindButton("BtnLeft");
        btnRight = FindButton("BtnRight");
        btnDes = FindButton("BtnDes");
        btnRePos = FindButton("BtnRePos");
        cDValue = Find<UILabel>("CDValue");
        zodiacValue = Find<UILabel>("ZodiacValue");
        requireValue = Find<UILabel>("RequireValue");
        propertyValue = Find<UILabel>("PropertyValue");
        // All buff and element labels sit under the Buff child.
        lifeValue = Find<UILabel>("Buff/LifeValue");
        attackValue = Find<UILabel>("Buff/AttackValue");
        defenseValue = Find<UILabel>("Buff/DefenseValue");
        skillAttackValue = Find<UILabel>("Buff/SkillAttackValue");
        skillDefenseValue = Find<UILabel>("Buff/SkillDefenseValue");
        element1Value = Find<UILabel>("Buff/Element1Value");
        element2Value = Find<UILabel>("Buff/Element2Value");
        element3Value = Find<UILabel>("Buff/Element3Value");
        element4Value = Find<UILabel>("Buff/Element4Value");
        element5Value = Find<UILabel>("Buff/Element5Value");
        element6Value = Find<UILabel>("Buff/Element6Value");
        element7Value = Find<UILabel>("Buff/Element7Value");
        element8Value = Find<UILabel>("Buff/Element8Value");
        element9Value = Find<UILabel>("Buff/Element9Value");
        element10Value = Find<UILabel>("Buff/Element10Value");
        base.Initialite();
    }
}

public class BaseDeleteFriendUI : BaseUI
{
    public UILoopDraggablePanel friendsList;
    public UILabel sortBtnLabel;
    public UIZoomButton sortBtn;
    public UIZoomButton btnClose;
    public UIZoomButton delBtn;

    protected override void Initialite()
    {
        friendsList = Find<UILoopDraggablePanel>("FriendsList");
        sortBtn = FindButton("SortBtn");
        // The sort label is found inside the sort button, so it is looked up through the button's
        // path.
        sortBtnLabel = Find<UILabel>("SortBtn/Label");
        btnClose = FindButton("BtnClose");
        delBtn = FindButton("DelBtn");
        base.Initialite();
    }

    /// <summary>
    /// A click on a cell toggles its selection.
    /// </summary>
    protected virtual void OnContentClick(UILoopDraggablePanel panel, GameObject go, GameObject target)
    {
        // Matches UILoopDraggablePanel.ContentClickDelegate, so it can serve as a panel's
        // onContentClick. Only go is used, and it must carry a UITemplate.
        UITemplate cell = go.GetComponent<UITemplate>();
        cell.selected = !cell.selected;
    }
}
