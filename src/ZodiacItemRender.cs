/*
 * Renders one page of the zodiac list, its data being the page index. Initialite finds its
 * widgets, hooks the activate button and registers the page in ZodiacUI.cells for centering
 * checks. Each data change rebuilds the page's star arrangement from a prefab and updates the
 * button. A click starts either the level-up or the cooldown-clearing request as a coroutine. The
 * processing flag blocks further clicks until that coroutine ends or the click is refused.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using NORVAVIA.Game.DataCenter;

public class ZodiacItemRender : UITemplate
{
	public UILabel tips;
	public UIGroup stars;

	public UIRichText btnText;
	public UIZoomButton btnActive;
	public UIZoomButton btnPos;

	public UIEventListener btnActiveListener;
	
    public Transform container;

    public GameObject arrange;

    private bool processing;

    protected override void Initialite()
    {
        Transform t = transform;
        tips = ObjectUtil.Find<UILabel>("Index", t);

        btnText = ObjectUtil.Find<UIRichText>("BtnActive/BtnText", t);
        btnActive = ObjectUtil.Find<UIZoomButton>("BtnActive", t);        

        container = ObjectUtil.Find<Transform>("Container", t);

        if (btnActive != null)
        {
            btnActiveListener = UIEventListener.Get(btnActive.gameObject);
            btnActiveListener.onClick = ButtonClickHandler;
        }

        if (ZodiacUI.instance != null)
        {
            // Registration is skipped when the panel instance is not yet set.
            ZodiacUI.instance.cells.Add(this.gameObject);
        }
      
        base.Initialite();
    }

    protected override void OnDataChange(object data)
    {
        // ZodiacUI.RefreshIndex sets data to null and back; the null pass stops here and the
        // second pass rebuilds the page.
        if (data == null)
            return;
        
        if (arrange != null)
            GameObject.DestroyImmediate(arrange);

        int cur = (int)data;
        
        tips.text = cur.ToString();

        // Prefab names are one-based: page 0 loads ZodiacArrange1.
        string t = "ZodiacArrange" + (cur+1).ToString();
        arrange = NGUITools.AddChild(container.gameObject, Assets.Load("Prefabs/Gui/Zodiac/" + t) as GameObject);
        arrange.transform.parent = container.transform;
        stars = ObjectUtil.Find<UIGroup>("Stars", arrange.transform);
        SetBtn();
    }

    private void SetBtn()
    {
        int level = Profile.Instance.ua.zodiacLevel;
        int cindex = ZodiacInfoData.GetZodiacIndex(level);
        int cur = (int)data;

        bool active = Profile.Instance.ua.IsZodiacActive();

        // Button shows only on the page of the current level's zodiac index. Its text is either
        // the activate label or the clear-cooldown label with the cost filled in.
        btnActive.gameObject.SetActive(cur == cindex);

        string key = active ? Localization.Get("ZodiacActive") : string.Format(Localization.Get("ZodiacClearCD"), StaticData.Instance.CostInfoDataDictionary[(int)Const.COST_TYPE.COST_CLEAR_ATRAL_SPIRIT].costNum);
        btnText.text = Util.TranslateWildcard(key);
        btnText.fontSize = active ? 28 : 20;
    }

	protected override void ButtonClickHandler(GameObject gameObj)
	{
        
        if (gameObj == btnActive.gameObject)
        {
            if (processing) return;
            processing = true;

            bool active = Profile.Instance.ua.IsZodiacActive();
            // When IsZodiacActive holds, a level-up is tried or a warning shown. Otherwise
            // clearing the cooldown needs enough cash, or the charge popup opens. Each refusal
            // resets processing at once.
            if (active)
            {
                if (Profile.Instance.ua.IsAbleToActive())
                {
                    // Started on Main.instance, so the coroutine keeps running if this page is
                    // disabled.
                    Main.instance.StartCoroutine(ActiveCoroutine());
                }
                else
                {
                    UIManager.Open<PopUpUI>().SetPopUI(Localization.Get("ZodiacWarn1"));
                    processing = false;
                }
            }
            else
            {
                if (Profile.Instance.user.cash < StaticData.Instance.CostInfoDataDictionary[(int)Const.COST_TYPE.COST_CLEAR_ATRAL_SPIRIT].costNum)
                {
                    Profile.Instance.ChargePopUI(2);                    
                    processing = false;
                }
                else
                {
                    Main.instance.StartCoroutine(ClearCDCoroutine());
                }
            }
        }
    }

    IEnumerator ClearCDCoroutine()
    {
        RpcZodiacclearcd clearCD = new RpcZodiacclearcd();
        yield return Main.instance.StartCoroutine(clearCD.GetRequestEnum());
        // Button is reset whatever the reply was.
        SetBtn();
        processing = false;
    }

    IEnumerator ActiveCoroutine()
    {
        RpcZodiaclevelup levelUp = new RpcZodiaclevelup();
        // Read before the request. Star i on a page stands for level basec+i+1 (ZodiacArrangeRender),
        // so lastLevel % 10 is the star just lit. Example: 23 to 24 lights star 3 on page 2.
        int lastLevel = Profile.Instance.ua.zodiacLevel;

        yield return Main.instance.StartCoroutine(levelUp.GetRequestEnum());
        // Effects and refreshes run only when the reply has ret 0.
        if (levelUp.getInfoData != null && levelUp.getInfoData.ret == 0)
        {            
            int curIndex = (int)data;

            ZodiacArrangeRender render = arrange.GetComponent<ZodiacArrangeRender>();
            ParticlesCtrl particle = ParticleObjMgr.Instance.CreateParticleCtrl("Prefabs/Effect/UIEffects/UI_xingzuo", true);
            Transform t = render.stars.items[lastLevel % Const.ZODIAC_PHASE].transform;
            particle.AddToUI(t);
            particle.Play(0f);
            SetBtn();

            // Panel and stars are refreshed one second after the effect starts.
            yield return new WaitForSeconds(1f);

            ZodiacUI.instance.Refresh();
            // Next page, wrapping from the last page to 0, is rebuilt so its button reflects the
            // new level.
            ZodiacUI.instance.RefreshIndex((curIndex+1) % Const.ZODIAC_NUMBER);
            render.Refresh();

            // A level that fills a page (a multiple of ZODIAC_PHASE) scrolls the list to the next
            // page, or from the last page back to 0.
            if (Profile.Instance.ua.zodiacLevel % Const.ZODIAC_PHASE == 0)
            {
                if (curIndex < Const.ZODIAC_NUMBER - 1)
                {
                    ZodiacUI.instance.GoToIndex(curIndex + 1);
                }
                else
                {
                    ZodiacUI.instance.GoToIndex(0);
                }
            }
        }

        // Cleared on a failed reply too, so the button works again.
        processing = false;
    }

}
