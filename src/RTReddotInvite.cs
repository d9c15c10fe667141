/*
 * Shows the invite dot for a logged-in player whose gameData record on the server has fewer than 5
 * invites, when the debug invite switch is on. CheckRedDot starts the query, and its continuation
 * only stores fields. Update, run every frame, turns the stored flag into a shown dot once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LeanCloud;
using UnityEngine;

public class RTReddotInvite : RTBasicRedDotController {

	public RTSaveManager saveManager;   
	private bool showReddotFlag;  
	private int inviteNum;

	public override void CheckRedDot()
    {
        hideRedDot();
		// 登录之后查询服务器上保存的数据
		if(saveManager.isPlayerLogin()){
			AVQuery<AVObject> query = new AVQuery<AVObject>("gameData").WhereEqualTo("userName", saveManager.getUserUniqId());
			try
			{
				// 查询该用户的inviteCodeNum字段
				query.FindAsync().ContinueWith(t =>
				{
					if (t.IsCanceled || t.IsFaulted)
					{
						return;
					}
					IEnumerable<AVObject> results = t.Result;
					IEnumerator<AVObject> enumerator = results?.GetEnumerator();
					if(enumerator!=null){
						// Only the first result row is read.
						enumerator.MoveNext();
						AVObject avobject = enumerator.Current;
						if(avobject!=null){
							inviteNum = avobject.ContainsKey("inviteCodeNum") ? avobject.Get<int>("inviteCodeNum") : 0;
							// 可以显示小红点了
							showReddotFlag = true;
						}
					}
					
				});
			}
			catch (AVException)
			{
				
			}
		}
    }

	void Update(){
		if(showReddotFlag && SDGameManager.Instance.DEBUG_SHOW_INVITE && inviteNum<5){
			showReddotFlag = false;
			showRedDot();
		}
	}

}
