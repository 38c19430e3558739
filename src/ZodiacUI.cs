/*
 * Runs the zodiac panel. Initialite sets the static instance that page renders and star
 * arrangements call back into, fills the list with page indices and scrolls to the page of the
 * player's level; Terminate clears instance. Refresh redraws the buff percentages and the
 * next-level requirement. Update polls each frame. Cooldown text is rebuilt only when its values
 * change, and every 0.2 seconds the arrow buttons and title follow the page centered in the clip
 * area, found by GetCurIndex.
 */
using UnityEngine;
using System.Collections.Generic;
using NORVAVIA.Game.DataCenter;

public class ZodiacUI : BaseZodiacUI, IPushPanel
{
    public static ZodiacUI instance;

    /// <summary>
    /// Filled by ZodiacItemRender.Initialite; GetCurIndex searches it.
    /// </summary>
    public List<GameObject> cells = new List<GameObject>();

    //记录的时间
    private int lastAvailableTime;
    private int lastCDTime;

    /// <summary>
    /// Time.time of the last button and title checks, for the 0.2-second throttle.
    /// </summary>
    private float lastCheckBtnTime;
    private float lastCheckNameTime;

    //许愿星图列表
    public List<int> curlist;

    private bool processing;

    private bool AbleToActive = true;

    protected override void Initialite()
    {
        base.Initialite();
        // Set before SetList, so pages created while filling the list can register in cells.
        instance = this;
        Refresh();
        SetList();
        titleStr = "ZodiacName";
    }

    public void Refresh()
    {
        AbleToActive = Profile.Instance.ua.IsZodiacActive();
        SetBuffInfo();
        SetCurZodiacInfo();
    }

    void Update()
    {
        SetCDInfo();
        SetSwitchBtn();
        SetName();
    }

    void SetName()
    {
        float cur = Time.time;
        // Runs at most every 0.2 s: after a check at 1.0, frames are skipped until Time.time
        // passes 1.2.
        if (cur - lastCheckNameTime > 0.2f)
        {
            lastCheckNameTime = cur;
            int index = GetCurIndex();
            // -1 means no page sits within 10 units of the clip offset, so the old text stays.
            if (index == -1)
            {
                return;
            }
            int stage = ZodiacInfoData.GetZodiacStage(Profile.Instance.ua.zodiacLevel);
            // Zodiac name follows the viewed page, but the stage comes from the player's level.
            name.text = Localization.Get("Zodiac" + index)+ ":" + string.Format(Localization.Get("ZodiacStageDesc"), Localization.Get("ZodiacStage" + stage));
        }
    }

    void SetSwitchBtn()
    {
        float cur = Time.time;
        if (cur - lastCheckBtnTime > 0.2f)
        {
            lastCheckBtnTime = cur;
            int index = GetCurIndex();
            if (index == -1)
            {
                return;
            }
            // Left arrow hides on the first page and right on the last; the activeSelf checks
            // avoid repeated SetActive(true) calls.
            if (index == 0)
            {
                btnLeft.gameObject.SetActive(false);
            }
            else if (!btnLeft.gameObject.activeSelf)
            {
                btnLeft.gameObject.SetActive(true);
            }

            if (index == Const.ZODIAC_NUMBER - 1)
            {
                btnRight.gameObject.SetActive(false);
            }
            else if (!btnRight.gameObject.activeSelf)
            {
                btnRight.gameObject.SetActive(true);
            }
        }
    }

    protected void SetList()
    {
        curlist = new List<int>();        

        for (int i = 0; i < Const.ZODIAC_NUMBER; i++)
        {
            curlist.Add(i);
        }

        zodiacList.setData(curlist, true);

        int level = Profile.Instance.ua.zodiacLevel;
        int cindex = ZodiacInfoData.GetZodiacIndex(level);
        // curlist[i] equals i, so this scrolls to page cindex.
        zodiacList.gotoData(curlist[cindex]);
    }

    void SetCDInfo()
    {
        int maxCD = VipInfoData.GetZodiacCD(Profile.Instance.user.vipLevel);
        int curAvailableTime = Profile.Instance.ua.GetRecoverTime();
        if (curAvailableTime != lastAvailableTime || maxCD != lastCDTime)
        {
            // Format key depends on whether IsZodiacActive holds; both keys get the recover time
            // and the maximum cooldown.
            if (Profile.Instance.ua.IsZodiacActive())
            {
                cDValue.text = string.Format(Localization.Get("ZodiacCD2"), TimeUtil.FormatTime(curAvailableTime), TimeUtil.FormatTime(maxCD));
            }
            else
            {
                cDValue.text = string.Format(Localization.Get("ZodiacCD1"), TimeUtil.FormatTime(curAvailableTime), TimeUtil.FormatTime(maxCD));
            }
            lastAvailableTime = curAvailableTime;
            lastCDTime = maxCD;
        }
    }

    void SetCurZodiacInfo()
    {
        int level = Profile.Instance.ua.zodiacLevel;

        int curspirit = 0;        

        zodiacValue.text = Profile.Instance.ua.astralspirit.ToString();
        // Requirement is read from the next level's row: level 23 shows the spirit of row 24, or 0
        // when there is no row.
        ZodiacInfoData data = ZodiacInfoData.GetZodiacInfo(level+1);
        curspirit = data == null ? 0 : data.astralspirit;
        requireValue.text = curspirit.ToString();

        int cindex = ZodiacInfoData.GetZodiacIndex(level);
        int stage = ZodiacInfoData.GetZodiacStage(level);

        name.text = Localization.Get("Zodiac" + cindex) + ":" + string.Format(Localization.Get("ZodiacStageDesc"), Localization.Get("ZodiacStage" + stage));
        propertyValue.text = ZodiacInfoData.GetZodiacDesc(level);
    }

    void SetBuffInfo()
    {
        ZodiacInfoData curData;
        int level = Profile.Instance.ua.zodiacLevel;
        // Level 0 uses its own zero row; other levels use the row of the current level.
        if (level == 0)
        {
            curData = ZodiacInfoData.GetZeroZodiacInfo();
        }
        else
        {
            curData = ZodiacInfoData.GetZodiacInfo(level);
        }

        // Stored fractions print as percent: 0.25 becomes +25%.
        lifeValue.text = "+" + (curData.hp * 100f).ToString() + "%";
        attackValue.text ="+" +  (curData.ap * 100f).ToString() + "%";
        defenseValue.text = "+" + (curData.ac * 100f).ToString() + "%";

        skillAttackValue.text = "+" + (curData.sp * 100f).ToString() + "%";
        skillDefenseValue.text = "+" + (curData.sc * 100f).ToString() + "%";

        element1Value.text = "+" + (curData.fireImp * 100f).ToString() + "%";
        element2Value.text = "+" + (curData.fireRes * 100f).ToString() + "%";

        element3Value.text = "+" + (curData.earthImp * 100f).ToString() + "%";
        element4Value.text = "+" + (curData.earthRes * 100f).ToString() + "%";

        element5Value.text = "+" + (curData.windImp * 100f).ToString() + "%";
        element6Value.text = "+" + (curData.windRes * 100f).ToString() + "%";

        element7Value.text = "+" + (curData.thunderImp * 100f).ToString() + "%";
        element8Value.text = "+" + (curData.thunderRes * 100f).ToString() + "%";

        element9Value.text = "+" + (curData.waterImp * 100f).ToString() + "%";
        element10Value.text = "+" + (curData.waterRes * 100f).ToString() + "%";
    }

    protected override void ButtonClickHandler(GameObject gameObj)
    {
        //前一个
        if (gameObj == btnLeft.gameObject)
        {
            int index = GetCurIndex();
            if (index > 0)
            {
                zodiacList.gotoData(curlist[index - 1]);
            }
        }
        //后一个
        else if (gameObj == btnRight.gameObject)
        {
            int index = GetCurIndex();
            // Index -1 is excluded here; on the left, index > 0 already excludes it.
            if (index < Const.ZODIAC_NUMBER - 1 && index != -1)
            {
                zodiacList.gotoData(curlist[index + 1]);
            }
        }
        //帮助按钮
        else if (gameObj == btnDes.gameObject)
        {
            AdventureHelpWindow window = UIManager.Open<AdventureHelpWindow>();

            string str = string.Empty;
            int height = 277;
            int width = 490;
            int labelWidth = 450;

            str = Localization.Get("adventure_des_train");

            // Help window gets the help button's collider, fixed sizes and the localized help
            // text.
            window.Init(btnDes.GetComponent<BoxCollider>(), str, width, height, labelWidth);
        }
        //一键定位按钮
        else if (gameObj == btnRePos.gameObject)
        {
            int index = GetCurIndex();
            int cindex = ZodiacInfoData.GetZodiacIndex(Profile.Instance.ua.zodiacLevel);
            // Scrolls back only when some page is centered and it is not the current level's page.
            if (index >= 0 && cindex != index)
            {
                zodiacList.gotoData(curlist[cindex]);
            }
        }
    }

    protected override void Terminate()
    {
        base.Terminate();
        // Cleared so later calls see no panel; for example, new pages skip registering in cells.
        instance = null;
    }

    /// <summary>
    /// Compares a star's level with the player's. With player level 23, levels up to 23 are
    /// activated, 24 is next and 25 onward are not yet.
    /// </summary>
    public zodiacStatus GetStatus(int level)
    {
        int currentZodiacLevel = Profile.Instance.ua.zodiacLevel;
        if (currentZodiacLevel >= level)
        {
            return zodiacStatus.zodiacActivated;
        }
        else if (currentZodiacLevel + 1 == level)
        {
            return zodiacStatus.zodiacNext;
        }
        else if (currentZodiacLevel + 1 < level)
        {
            return zodiacStatus.zodiacNotYet;
        }

        return zodiacStatus.zodiacNone;
    }

    /// <summary>
    /// First registered page whose x position lies within 10 units of the clip offset x counts as
    /// current; its data is the index.
    /// </summary>
    public int GetCurIndex()
    {
        int index = -1;
        if (cells.Count > 0)
        {
            foreach (GameObject go in cells)
            {
                if (Mathf.Abs(go.transform.localPosition.x - zodiacList.panel.clipOffset.x) < 10.0f)
                {
                    ZodiacItemRender render = go.GetComponent<ZodiacItemRender>();
                    index = (int)render.data;
                    return index;
                }
            }
        }

        return index;
    }

    public void RefreshIndex(int index)
    {
        // Does nothing when the list has no item for index.
        GameObject child = zodiacList.getItem(index);
        if (child != null)
        {
            ZodiacItemRender render = child.GetComponent<ZodiacItemRender>();
            // Data goes to null and then back to the saved value; ZodiacItemRender.OnDataChange
            // skips null and rebuilds from a page index.
            object data = render.data;
            render.data = null;
            render.data = data;

        }
    }

    /// <summary>
    /// index must be within 0 to ZODIAC_NUMBER - 1, since curlist holds one entry per page.
    /// </summary>
    public void GoToIndex(int index)
    {
        zodiacList.gotoData(curlist[index]);
    }
}
