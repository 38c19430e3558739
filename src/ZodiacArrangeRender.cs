/*
 * Colors the stars of one zodiac page. Start finds the enclosing ZodiacItemRender, whose data is
 * the page index. Refresh then gives each star a tooltip and a sprite, chosen by the status
 * ZodiacUI reports for that star's level.
 */
using UnityEngine;
using NORVAVIA.Game.DataCenter;

public class ZodiacArrangeRender : UITemplate
{
    public UIGroup stars;

    private ZodiacItemRender render;

    protected override void Initialite()
    {
        base.Initialite();
    }

	// Use this for initialization
	void Start () {
        render = NGUITools.FindInParents<ZodiacItemRender>(gameObject);
		Refresh();
	}

    public void Refresh()
    {
        if (render != null)
        {
            int level = Profile.Instance.ua.zodiacLevel;
            int stage = ZodiacInfoData.GetZodiacStage(level);
            int cur = (int)render.data;
            // Star i stands for level basec + i + 1; with ZODIAC_PHASE of 10, stage 0 and page 2,
            // the stars cover levels 21 to 30.
            int basec = stage * 120 + cur * Const.ZODIAC_PHASE;

            for (int i = 0; i < Const.ZODIAC_PHASE; i++)
            {
                TipsHandler handler = stars.items[i].GetComponent<TipsHandler>();
                if (handler == null)
                    handler = stars.items[i].AddComponent<TipsHandler>();
                string msg = ZodiacInfoData.GetZodiacDesc(basec + i + 1);
                handler.SetItemDes(msg);
                SetStarColor(stars.items[i], ZodiacUI.instance.GetStatus(basec + i + 1));
            }
        }        
    }

    /// <summary>
    /// The next level pulses alpha between 0.5 and 1, while activated and locked stars stop the
    /// tween at full alpha. Activated and next stars use the page-specific sprite; locked ones use
    /// a shared sprite.
    /// </summary>
    void SetStarColor(GameObject go, zodiacStatus status)
    {
        UISprite us = go.GetComponent<UISprite>();
        TweenAlpha a = go.GetComponent<TweenAlpha>();
        if (us == null)
        {
            return;
        }
        if (a == null)
        {
            a = go.AddComponent<TweenAlpha>();
        }
       
        a.to = 1;
        a.from = 0.5f;
        a.style = UITweener.Style.PingPong;
        a.duration = 1;

        int index = (int)render.data;
        if (status == zodiacStatus.zodiacActivated)
        {
            a.enabled = false;
            us.alpha = 1;
            us.spriteName = "GOD_xh_dian_" + (index+2);
        }
        else if (status == zodiacStatus.zodiacNext)
        {
            a.enabled = true;            
            us.spriteName = "GOD_xh_dian_" + (index + 2);
        }
        else if (status == zodiacStatus.zodiacNotYet)
        {
            a.enabled = false;
            us.alpha = 1;
            us.spriteName = "GOD_xh_dian_1";
        }
    }
}
