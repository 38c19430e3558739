/*
 * Runs the store panel. It reads the event's time window from the activity config, draws every
 * slot along with the player's refresh, luck and date info, and handles the refresh and help
 * buttons. A refresh spends a refresh tool if the player holds any and cash otherwise. After a
 * successful reply, the store data is replaced and the slots flip one after another before the
 * header text is redrawn. processing stops a second refresh from starting while one is in flight.
 */
using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
public class DevilStoreUI : BaseDevilStoreUI, IPushPanel {

	public static DevilStoreUI instance;
	private bool processing = false;

	protected override void Initialite(){

		base.Initialite();
		titleStr = "devilStoreTitle";
		instance = this;
        SetGoodsInfo();
		SetUserInfo();
	}
	protected override void Terminate(){

		base.Terminate();
		instance = null;
	}

	/// <summary>
	/// Parses Profile.Instance.actConf on every call and returns its devilStore node. It returns
	/// null when the profile, the config or that node is missing.
	/// </summary>
	private static JSONNode GetJS(){
		JSONNode js = null;
		if(Profile.Instance != null && Profile.Instance.actConf != null){
			js = JSONNode.Parse(Profile.Instance.actConf);
		}else{
			return null;
		}

		if(js == null || js.AsObject == null){
			return null;
		}

		if(js.AsObject["devilStore"] != null){
			return js["devilStore"];
		}
		return null;
	}

	/// <summary>
	/// The store counts as open only strictly inside the window. With beginTime 100 and endTime
	/// 200, a time of 150 is active, but 100 and 200 are not.
	/// </summary>
	public static bool DevilStoreActive(){

		JSONNode js = GetJS();
		if(js == null){
			return false;
		}

		int beginTime = int.Parse(js["beginTime"]);
		int endTime = int.Parse(js["endTime"]);

		int nowTime = TimeUtil.GetNowInt();

		return beginTime < nowTime && endTime  > nowTime;
	}
	
	/// <summary>
	/// A missing config counts as over. When the current time equals endTime, both this method and
	/// DevilStoreActive return false.
	/// </summary>
	public static bool DevilStoreTimeOver(){

		JSONNode js = GetJS();
		if(js == null){
			return true;
		}
		
		int beginTime = int.Parse(js["beginTime"]);
		int endTime = int.Parse(js["endTime"]);
		
		int nowTime = TimeUtil.GetNowInt();
		
		return beginTime < nowTime && endTime  < nowTime;
	}

	private void SetGoodsInfo(){

		// Slot numbers follow the order of items.items. They advance even for entries without a
		// DevilItemRender, so each render's index matches its position.
		int index = 0;
		foreach(GameObject go in items.items){
			
			DevilItemRender render = go.GetComponent<DevilItemRender>();
			if(render){
				render.SetIndex(index);
			}

			index ++;
		}
	}
	
	private void SetUserInfo(){
        int number = Profile.Instance.GetDevilToolNumber();
		// The refresh button reads as free while the player holds a refresh tool and shows the
		// cash price otherwise.
		freeRefresh.text = string.Format(Localization.Get("devilStoreStatus"), number);
		if(number > 0){
			btnText.text = Localization.Get("devilStoreFreshFree");  
		}else{

			CostInfoData cost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.REFRESH_COST];
			btnText.text = Util.TranslateWildcard(string.Format(Localization.Get("devilStoreFreshCost"), cost.costNum));
		}
		luckyNumber.text = string.Format(Localization.Get("devilStoreLuck"), Profile.Instance.userDevilStore.luck);

		JSONNode js = GetJS();

		// The date range is drawn only when the config has a devilStore node.
		if(js != null){
			DateTime beginTime = TimeUtil.IntToDataTime(int.Parse(js["beginTime"]));
			DateTime endTime = TimeUtil.IntToDataTime(int.Parse(js["endTime"]));

			timeInfo.text = string.Format(Localization.Get("LoginAward_time"), beginTime.ToString("yyyy-MM-dd HH:mm"), endTime.ToString("yyyy-MM-dd HH:mm"));
		}
	}

	protected override void ButtonClickHandler(GameObject gameObj){

		if(gameObj == btnRefresh.gameObject){
			if(processing){
				return;
			}
            // Without a tool, the cash price is checked before anything is sent. A failed check
            // returns without setting processing.
            int number = Profile.Instance.GetDevilToolNumber();
			if(number == 0){
				CostInfoData cost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.REFRESH_COST];
				if(!Profile.Instance.CheckPrice(UserItemDataBase.CATEGORY_USER, UserItemDataBase.USER_CASH, cost.costNum, false)){
					
					return;
				}
			}

			processing = true;
			Main.instance.StartCoroutine(RefreshGoods());

		}else if(gameObj == btnDes.gameObject){

			AdventureHelpWindow ui = UIManager.Open<AdventureHelpWindow>();

			string content = string.Empty;
			// Fixed layout sizes are passed to the help window along with the devilStoreDes text,
			// anchored on the help button's collider.
			int middleRegionMax = 350;
			int border = 530;
			int labelWidth = 500;

			content = Localization.Get("devilStoreDes");

			ui.Init(btnDes.GetComponent<BoxCollider>(), content, border, middleRegionMax, labelWidth);
		}

	}

	public IEnumerator RefreshGoods(){
        RpcRefreshdevilstore refreshDevil = null;

        // Requests type 0 when a tool is held and type 1 otherwise. On success, the reply's
        // curType decides the charge: one tool, or the refresh cost in cash.
        if (Profile.Instance.GetDevilToolNumber() > 0){
            refreshDevil = new RpcRefreshdevilstore(0);
		}else{
            refreshDevil = new RpcRefreshdevilstore(1);
		}

        yield return Main.instance.StartCoroutine(refreshDevil.GetRequestEnum());

        if (refreshDevil.getInfoData != null && refreshDevil.getInfoData.ret == 0) {
            if (refreshDevil.curType == 0)
            {
                Profile.Instance.GetDevilTool().itemNum--;
            }
            else
            {
                CostInfoData cost = StaticData.Instance.CostInfoDataDictionary[UserDevilStoreDataBase.REFRESH_COST];
                Profile.Instance.user.AddCash(-cost.costNum);
            }

            // The store data is replaced before the slots flip, because each RefreshItem redraws
            // from it.
            Profile.Instance.userDevilStore.SetData(refreshDevil.getInfoData.userDevilStore);

            yield return Main.instance.StartCoroutine(RefreshGoodsInTurn());
            // After the last flip starts and its 0.2 s gap passes, waits 0.4 s more before
            // redrawing the header. processing is cleared even when the request fails.
            yield return new WaitForSeconds(0.4f);
            SetUserInfo();
        }

		processing = false;
	}

	private void RefreshGoodsAtOnce(){

		foreach(GameObject go in items.items){
			
			DevilItemRender render = go.GetComponent<DevilItemRender>();
			if(render){
                Main.instance.StartCoroutine(render.RefreshItem());
			}
		}
	}
	/// <summary>
	/// Starts each slot's flip 0.2 s after the previous one without waiting for it to finish.
	/// Neighbouring flips therefore overlap, and the loop takes 0.2 s per slot.
	/// </summary>
	private IEnumerator RefreshGoodsInTurn(){
		foreach(GameObject go in items.items){
			
			DevilItemRender render = go.GetComponent<DevilItemRender>();
			if(render){
				Main.instance.StartCoroutine(render.RefreshItem());
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
}
