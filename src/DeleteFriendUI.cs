/*
 * Shows the player's friends in a scrolling list, lets the player re-sort them through three
 * orders, and sends the chosen friend ids to the server for deletion. ltUserFriendsData is the
 * list behind the panel. SetFriendListData replaces it, SortDeleteFriends reorders it, and
 * RpcDelFriends prunes it after a successful reply; each of them then feeds it back into
 * friendsList. The delete button reads ltDelFriendsID and does nothing while that list is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DeleteFriendUI : BaseDeleteFriendUI, IForward, IModal {

	public static DeleteFriendUI instance;
	/// <summary>
	/// Ids of friends picked for deletion. The delete button passes the whole list to
	/// RpcDelFriends.
	/// </summary>
	public List<int> ltDelFriendsID = new List<int>();
	public List<UserFriendData> ltUserFriendsData = new List<UserFriendData>();
	private int sortMode = 1;		// 按等级0/贵族等级1/名称排序2

	/// <summary>
	/// Labels the sort button for the starting sortMode of 1 and routes list taps to
	/// OnContentClick.
	/// </summary>
	protected override void Initialite(){
		base.Initialite();
		instance = this;
		friendsList.onContentClick = OnContentClick;
		switch(sortMode){
			case 0:
				sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_level");
				break;
			case 1:
				sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_vip");
				break;
			case 2:
				sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_name");
				break;
		}
	}
	
	protected override void Terminate(){
		base.Terminate();

	}

	protected override void ButtonClickHandler(GameObject gameObj){
		// The sort runs with the current mode before the mode advances, so the label names the
		// order the next tap will apply. From the start, taps sort by VIP, then name, then level,
		// then VIP again.
		if(sortBtn.gameObject == gameObj){
			SortDeleteFriends();
			sortMode += 1;
			sortMode %= 3;
			switch(sortMode){
				case 0:
					sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_level");
					break;
				case 1:
					sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_vip");
					break;
				case 2:
					sortBtnLabel.text = Localization.Get("friendUI_deleteSortFriend_name");
					break;
			}
		}else if(btnClose.gameObject == gameObj){
			UIManager.Close(this);
		}else if(delBtn.gameObject == gameObj){
			if(ltDelFriendsID.Count > 0)
				Main.instance.StartCoroutine(RpcDelFriends(ltDelFriendsID));
		}
	}

	protected override void OnContentClick(UILoopDraggablePanel panel, GameObject go, GameObject target){
		base.OnContentClick(panel, go, target);
	}

	public void SetFriendListData(List<UserFriendData> ltFriendsData){
		ltUserFriendsData = ltFriendsData;
		// An empty list is stored, but the cells already showing are left untouched.
		if(ltFriendsData.Count > 0){
			friendsList.ClearCell();
			friendsList.clearDatas(false);
			friendsList.setData(ltFriendsData,true);
		}
	}

	public void SortDeleteFriends(){
		ltUserFriendsData.Sort(sortFriendList);
		friendsList.ClearCell();
		friendsList.setData(ltUserFriendsData,true);
	}

	/// <summary>
	/// Ascending comparison with two tie-breakers per mode. Mode 0 sorts by godshipLevel, then
	/// vipLevel, then name. Mode 1 sorts by vipLevel, then godshipLevel, then name. Mode 2 sorts by
	/// name, then godshipLevel, then vipLevel. For example, in mode 0 levels 5 and 3 give
	/// 5.CompareTo(3) = 1, so the level-3 friend comes first.
	/// </summary>
	private int sortFriendList(UserFriendData friend1, UserFriendData friend2){
		if(sortMode % 3 == 0){
			if(friend1.godshipLevel.CompareTo(friend2.godshipLevel) == 0){
				if(friend1.vipLevel.CompareTo(friend2.vipLevel) == 0){
					return friend1.name.CompareTo(friend2.name);
				}
				return friend1.vipLevel.CompareTo(friend2.vipLevel);
			}
			return friend1.godshipLevel.CompareTo(friend2.godshipLevel);
		}else if(sortMode % 3 == 1){
			if(friend1.vipLevel.CompareTo(friend2.vipLevel) == 0){
				if(friend1.godshipLevel.CompareTo(friend2.godshipLevel) == 0){
					return friend1.name.CompareTo(friend2.name);
				}
				return friend1.godshipLevel.CompareTo(friend2.godshipLevel);
			}
			return friend1.vipLevel.CompareTo(friend2.vipLevel);
		}else{
			if(friend1.name.CompareTo(friend2.name) == 0){
				if(friend1.godshipLevel.CompareTo(friend2.godshipLevel) == 0){
					return friend1.vipLevel.CompareTo(friend2.vipLevel);
				}
				return friend1.godshipLevel.CompareTo(friend2.godshipLevel);
			}
			return friend1.name.CompareTo(friend2.name);
		}
	}

	/// <summary>
	/// Joins the ids with underscores and sends them in one request; for example, 12, 40 and 7
	/// become "12_40_7". An id of 1 anywhere in the list stops the whole request before anything is
	/// sent and shows the friend_delSysFriendError tip instead.
	/// </summary>
	private IEnumerator RpcDelFriends(List<int> ltFriendsID){
		string friendsID = null;
		List<string> ltIDs = new List<string>();
		foreach(int id in ltFriendsID){
			if(id == 1){
				AwardTipsManager.instance.showTips(Localization.Get("friend_delSysFriendError"));
				yield break;
			}else{
				ltIDs.Add(id.ToString());
			}
		}
		friendsID = string.Join("_", ltIDs.ToArray());
		RpcDeletefriend rpc = new RpcDeletefriend(friendsID);
		yield return CoroutineUtil.Instance.StartCoroutine(rpc.GetRequestEnum());

		// The local list is pruned only when the server has deleted them.
		if(rpc.getInfoData == null || rpc.getInfoData.ret != 0){
			yield break;
		}
		// Removes the entry for each deleted id from the shared list, keeping the current order,
		// then redraws the list.
		for(int i = 0; i < ltFriendsID.Count; i++){
			for(int j = 0; j < ltUserFriendsData.Count; j++){
				if(ltFriendsID[i] == ltUserFriendsData[j].GetFriendId()){
					ltUserFriendsData.RemoveAt(j);
				}
			}
		}
		friendsList.ClearCell();
		friendsList.setData(ltUserFriendsData,true);
	}
}
