/*
 * Drives one slot of a store whose goods are earned by filling a progress bar. It shows the slot's
 * item, its progress and the buttons the slot's status allows, and it sends the enhance and claim
 * requests. SetIndex binds the render to a slot and draws it from Profile.Instance.userDevilStore.
 * Update then polls that store every frame to refresh the countdown, rebuild the buttons when the
 * status changes and ease the bar toward targetProgress. Clicks start one request coroutine at a
 * time, guarded by processing, and each routine writes the server's result into the store before
 * redrawing the buttons.
 */
using UnityEngine;
using System.Collections;
using System;

public class DevilItemRender : UITemplate {

	public ItemRender itemRender;
	public UILabel itemName;
	public UISlider progressBar; 
	public UILabel labelProgressNum;

	public UIZoomButton freeEnhance;
	public UIEventListener freeEnhanceListener;
	public UIRichText freeEnhanceText;
	public UIZoomButton costEnhance1;
	public UIEventListener costEnhance1Listener;
	public UIRichText costEnhance1Text;
	public UIZoomButton costEnhance2;
	public UIEventListener costEnhance2Listener;
	public UIRichText costEnhance2Text;

	public UIRichText nextFreeTime;
	public UIZoomButton getAward;
	public UIEventListener getAwardListener;
	public UIRichText getAwardText;
	public UISprite got;

	public TipsHandler tipsHandler;

	/// <summary>
	/// Zero-based slot this render shows. It stays -1 until SetIndex runs, which keeps the
	/// per-frame updates idle.
	/// </summary>
	public int itemIndex = -1;

	/// <summary>
	/// targetProgress is the slot's stored progress. curProgress is the value on screen, which
	/// SetProgress moves toward it.
	/// </summary>
	public float targetProgress = 0;
	public float curProgress = 0f;

	/// <summary>
	/// Status used for the last button layout; SetCD compares it with the store every frame.
	/// </summary>
	public DevilItemStatus itemStatus;

	/// <summary>
	/// True while a request coroutine runs. ButtonClickHandler ignores every click until the
	/// routine clears it.
	/// </summary>
	private bool processing = false;
	/// <summary>
	/// Finds the child widgets by path under this transform and hooks the four buttons to
	/// ButtonClickHandler, skipping the listener for any button that is absent. base.Initialite
	/// runs last, after the fields are set.
	/// </summary>
	protected override void Initialite(){

		Transform t = transform;
		itemRender = ObjectUtil.Find<ItemRender>("ItemInfo", t);
		tipsHandler = ObjectUtil.Find<TipsHandler>("ItemInfo", t);
		itemName = ObjectUtil.Find<UILabel>("ItemName", t);
		got = ObjectUtil.Find<UISprite>("Got",t);
		progressBar = ObjectUtil.Find<UISlider>("Progress Bar", t);
		labelProgressNum = ObjectUtil.Find<UILabel>("Progress Bar/LabelProgressNum", t);

		freeEnhance = ObjectUtil.Find<UIZoomButton>("FreeEnhance", t);
		if(freeEnhance != null){
			freeEnhanceListener = UIEventListener.Get(freeEnhance.gameObject);
			freeEnhanceListener.onClick = ButtonClickHandler;
		}
		freeEnhanceText = ObjectUtil.Find<UIRichText>("FreeEnhance/FreeEnhanceText", t);

		costEnhance1 = ObjectUtil.Find<UIZoomButton>("CostEnhance1", t);
		if(costEnhance1 != null){
			costEnhance1Listener = UIEventListener.Get(costEnhance1.gameObject);
			costEnhance1Listener.onClick = ButtonClickHandler;
		}
		costEnhance1Text = ObjectUtil.Find<UIRichText>("CostEnhance1/CostEnhance1Text", t);

		costEnhance2 = ObjectUtil.Find<UIZoomButton>("CostEnhance2", t);
		if(costEnhance2 != null){
			costEnhance2Listener = UIEventListener.Get(costEnhance2.gameObject);
			costEnhance2Listener.onClick = ButtonClickHandler;
		}
		costEnhance2Text = ObjectUtil.Find<UIRichText>("CostEnhance2/CostEnhance2Text", t);

		nextFreeTime = ObjectUtil.Find<UIRichText>("NextFreeTime", t);
		getAward = ObjectUtil.Find<UIZoomButton>("GetAward", t);
		if(getAward != null){
			getAwardListener = UIEventListener.Get(getAward.gameObject);
			getAwardListener.onClick = ButtonClickHandler;
		}
		getAwardText = ObjectUtil.Find<UIRichText>("GetAward/GetAwardText", t);
		base.Initialite();
    }

    private void SetBtn(int index)
    {
        // The status picks what is shown: Got shows the Got mark, Receiving the claim button, Free
        // the free button, and Cost both paid buttons. Any other status hides them all.
        DevilItemStatus status = Profile.Instance.userDevilStore.GetDevilItemStatus(index);
        itemStatus = status;

        got.enabled = status == DevilItemStatus.Got;

        getAward.gameObject.SetActive(status == DevilItemStatus.Receiving);
        freeEnhance.gameObject.SetActive(status == DevilItemStatus.Free);
        costEnhance1.gameObject.SetActive(status == DevilItemStatus.Cost);
        costEnhance2.gameObject.SetActive(status == DevilItemStatus.Cost);

        if (status == DevilItemStatus.Cost)
        {
            DevilStoreInfoData storeInfo = Profile.Instance.userDevilStore.GetDevilItemInfo(index);
            CostInfoData diamondCost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_2_COST];
            CostInfoData goldCost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_1_COST];
            // Both paid prices come from one cost entry, chosen by the slot's buy type and scaled
            // by the step count. With a costNum of 20, the buttons read 20 for 1 step and 200 for
            // 10.
            if (storeInfo.buyType == UserItemDataBase.USER_CASH)
            {
                costEnhance1Text.text = Util.TranslateWildcard(
                    string.Format(Localization.Get("devilDiamondCost"), diamondCost.costNum, 1));
                costEnhance2Text.text = Util.TranslateWildcard(
                       string.Format(Localization.Get("devilDiamondCost"), diamondCost.costNum * 10, 10));
            }
            else
            {
                costEnhance1Text.text = Util.TranslateWildcard(
                    string.Format(Localization.Get("devilCoinCost"), goldCost.costNum, 1));
                costEnhance2Text.text = Util.TranslateWildcard(
                       string.Format(Localization.Get("devilCoinCost"), goldCost.costNum * 10, 10));
            }
        }
    }
    /// <summary>
    /// Builds the price of a single paid step as a user-currency item, cash or gold depending on
    /// the slot's buy type. The 10-step button multiplies the count by 10 when it checks funds.
    /// </summary>
    private UserItemData GetCost(int index)
    {
        DevilStoreInfoData storeInfo = Profile.Instance.userDevilStore.GetDevilItemInfo(index);
        CostInfoData diamondCost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_2_COST];
        CostInfoData goldCost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_1_COST];
        UserItemData cost = new UserItemData();
        cost.itemType = UserItemDataBase.CATEGORY_USER;
        if (storeInfo.buyType == UserItemDataBase.USER_CASH)
        {
            cost.itemId = UserItemDataBase.USER_CASH;
            cost.itemNum = diamondCost.costNum;
        }
        else
        {
            cost.itemId = UserItemDataBase.USER_GOLD;
            cost.itemNum = goldCost.costNum;
        }

        return cost;
    }
    private void SetItemInfo(int index)
    {

        UserDevilStoreData devilStoreData = Profile.Instance.userDevilStore;
        DevilStoreInfoData storeInfo = devilStoreData.GetDevilItemInfo(index);
        UserItemData userItem = new UserItemData();
        userItem.itemType = storeInfo.itemType;
        userItem.itemId = storeInfo.itemId;
        userItem.itemNum = storeInfo.itemNum;
        itemRender.data = userItem;

        itemName.text = userItem.GetName();
        tipsHandler.SetTypeBaseOnUserItem(userItem);

        // The bar shows progress over the item's price. A progress of 30 out of 100 gives 0.3 and
        // "30/100"; any value at or above the price shows "Max".
        int max = storeInfo.price;
        int val = devilStoreData.GetDevilItemProgress(index);
        // Both values are set equal, so SetProgress has nothing to animate after a fresh draw.
        curProgress = targetProgress = val;
        float percent = (float)val / max;
        if (val < max)
        {
            labelProgressNum.text = val.ToString() + "/" + max.ToString();
        }
        else
        {
            labelProgressNum.text = "Max";

        }
        progressBar.value = percent;

    }
	public void SetIndex(int index){
		
		itemIndex = index;
		SetBtn(index);
		SetItemInfo(index);

	}

	/// <summary>
	/// Flips the slot. It shrinks the slot horizontally over 0.2 s and waits 0.04 s longer so the
	/// shrink has finished. It then redraws from the store while the slot is thin and grows it
	/// back. Both tweens ignore time scale.
	/// </summary>
	public IEnumerator RefreshItem(){

		float inTime = 0.2f;
		iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true, "x", 0.01f, "time", inTime, "easeType", iTween.EaseType.linear));

		yield return new WaitForSeconds(inTime + 0.04f);

		SetIndex(itemIndex);

		iTween.ScaleTo(gameObject, iTween.Hash("ignoretimescale", true, "x", 1f, "time", inTime, "easeType", iTween.EaseType.linear));
	}
	/// <summary>
	/// Shows the countdown only for paid slots whose cooldown is not negative; every other case
	/// clears the text. It also redraws the buttons whenever the store's status differs from
	/// itemStatus, so a changed status appears on the next frame.
	/// </summary>
	private void SetCD(){

		if(itemIndex < 0) return;

		float cd = 0;

		DevilItemStatus status = Profile.Instance.userDevilStore.GetDevilItemStatus(itemIndex);
		string timeStr = string.Empty;
		if(status == DevilItemStatus.Cost){

			cd = Profile.Instance.userDevilStore.GetDevilItemCD(itemIndex);
			if(cd >= 0){
				timeStr = string.Format(Localization.Get("devilStoreNextRefresh"), TimeUtil.FormatTime((int)cd));
			}
		}

		if(status != itemStatus){
			SetBtn(itemIndex);
		}
		nextFreeTime.text = timeStr;
	}
	void Update(){

		SetCD();
		SetProgress();

	}

	private void SetProgress(){

		if(itemIndex < 0) return;

		// Only increases are animated; a target at or below the shown value leaves the bar alone.
		if(targetProgress > curProgress){

			// Eases toward the target at a rate of deltaTime * 5 and snaps to it once within 0.5.
			// At 60 fps, going from 30 toward 50, the first frame moves to about 31.7.
			if((targetProgress - curProgress) < 0.5f){
				curProgress = targetProgress;
			}else{
				curProgress =  Mathf.Lerp(curProgress, targetProgress, Time.deltaTime * 5);
			}

			DevilStoreInfoData diInfo = Profile.Instance.userDevilStore.GetDevilItemInfo(itemIndex);
			int max = diInfo.price;
			float percent = curProgress / max;

			// The label rounds up, so 49.6 already reads as 50.
			if(Mathf.CeilToInt(curProgress) < max){
				labelProgressNum.text = Mathf.CeilToInt(curProgress).ToString() + "/" + max.ToString();
			}else{
				labelProgressNum.text = "Max";

			}
			progressBar.value = percent;
		}
	}

	protected override void ButtonClickHandler(GameObject gameObj){
		if(processing){
			return;
		}
		// Paid clicks check the player's funds first, multiplying the count for the 10-step
		// button. If the check fails, processing stays false and nothing is sent. The coroutines
		// run on Main.instance, so they belong to that component rather than to this item.
		if(gameObj == freeEnhance.gameObject){
			
			processing = true;
			Main.instance.StartCoroutine(FreeEnhanceRoutine());
		}
		else if(gameObj == costEnhance1.gameObject){
			UserItemData userItem = GetCost(itemIndex);
			if(Profile.Instance.CheckPrice(userItem.itemType, userItem.itemId, userItem.itemNum, false)){
				processing = true;
                Main.instance.StartCoroutine(CostEnhanceRoutine(1));
			}
		}
		else if(gameObj == costEnhance2.gameObject){
			UserItemData userItem = GetCost(itemIndex);
            if (Profile.Instance.CheckPrice(userItem.itemType, userItem.itemId, userItem.itemNum * 10, false))
            {
				processing = true;
                Main.instance.StartCoroutine(CostEnhanceRoutine(10));
			}
		}
		else if(gameObj == getAward.gameObject){
			processing = true;
			Main.instance.StartCoroutine(GetAwardRoutine());
		}
	}
    
	/// <summary>
	/// Sends itemIndex + 1, so slot 0 goes out as 1. Only a reply with ret 0 marks the slot
	/// received and grants the returned item. The buttons are redrawn and processing is cleared in
	/// every case.
	/// </summary>
	public IEnumerator GetAwardRoutine(){

		RpcGetdevilaward getAward = new RpcGetdevilaward(itemIndex + 1);
		yield return Main.instance.StartCoroutine(getAward.GetRequestEnum());
		if(getAward.getInfoData != null && getAward.getInfoData.ret == 0){

			Profile.Instance.userDevilStore.DevilItemSetReceived(this.itemIndex);
			UserItemData award = new UserItemData();
			award.SetData(getAward.getInfoData.userItem);
			Profile.Instance.getAward(award, true);
		}

		SetBtn(itemIndex);
		processing = false;
	}

	/// <summary>
	/// Asks for number paid steps on slot itemIndex + 1, with a final argument of 1. On success,
	/// the store gains the server's progressNum and targetProgress is raised so SetProgress
	/// animates the bar. The local balance then drops by number times the step cost; for example,
	/// 10 steps at 20 gold remove 200.
	/// </summary>
	public IEnumerator CostEnhanceRoutine(int number){

		RpcUpdevilstore upDevil = new RpcUpdevilstore(itemIndex + 1, number, 1);
		yield return Main.instance.StartCoroutine(upDevil.GetRequestEnum());
		if(upDevil.getInfoData != null && upDevil.getInfoData.ret == 0){
            
			Profile.Instance.userDevilStore.AddDevilItemProgress(this.itemIndex, upDevil.getInfoData.progressNum);
			targetProgress = Profile.Instance.userDevilStore.GetDevilItemProgress(this.itemIndex);

			UserDevilStoreData devilStoreData = Profile.Instance.userDevilStore;
			DevilStoreInfoData storeInfo = devilStoreData.GetDevilItemInfo(this.itemIndex);

			if(storeInfo.buyType == UserItemDataBase.USER_GOLD){
				CostInfoData cost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_1_COST];
                Profile.Instance.user.AddGold(-1 * number * cost.costNum);
			}else{
				CostInfoData cost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.PROGRESS_2_COST];
				Profile.Instance.user.AddCash(-1 * number * cost.costNum);
			}
        }
		SetBtn(itemIndex);
		processing = false;

	}

	/// <summary>
	/// Sends one step with a final argument of 0. On success it adds the returned progress and
	/// updates the slot's refresh time in the store. The buttons are redrawn and processing is
	/// cleared either way.
	/// </summary>
	public IEnumerator FreeEnhanceRoutine(){

		RpcUpdevilstore upDevil = new RpcUpdevilstore(itemIndex + 1, 1, 0);

		Debug.Log(itemIndex);

		yield return Main.instance.StartCoroutine(upDevil.GetRequestEnum());
		if(upDevil.getInfoData != null && upDevil.getInfoData.ret == 0){

			Profile.Instance.userDevilStore.AddDevilItemProgress(this.itemIndex, upDevil.getInfoData.progressNum);
			targetProgress = Profile.Instance.userDevilStore.GetDevilItemProgress(this.itemIndex);
			Profile.Instance.userDevilStore.UpdateDevilItemRefreshTime(this.itemIndex);
		}
		SetBtn(itemIndex);
		processing = false;
	}
}
