/*
 * Runs the first-recharge gift panel. Opening the panel reads the saved claimed flag and the
 * player's recharge slots, which decide whether the claim and entry buttons show and whether the
 * label asks the player to recharge or to claim. Tapping claim sends an unpaid player to the
 * store. For a paid player it starts a coroutine that plays the hero animation, rolls a random
 * hero into the RTHeroInfo panel, saves the claimed flag, grants coins and four materials, and
 * pops one message per reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class RTChargeGift : MonoBehaviour                                             // 活动：首冲礼包
{
	public Transform ChargeGiftBtn;                    // 首冲礼包
	public Text GetText;                               // 领取状态文字  未充值:充值 已充值:领取
	public bool chargeState;                           // 充值状况标记

	public Transform GetBtn;                           // 等待领取的按钮
	public Transform rareHeroInfoPanel;                   // 包含领取5星骑士、牧师动画
	public Transform getKnightAnim;                        // 领取英雄动画

	public SLPlayerInfoController playerInfoController;

	// Use this for initialization
	void Start () 
	{
		
	}
		
	// 初始化充值和领取状态
	public void initChargeGiftState()
	{
		// Once this saved flag is true, both buttons hide, so the gift can be claimed a single
		// time.
		bool GotState = PersistentSingleton<SDDataManager>.Instance.settingData.ChargeGiftGotState;
		// 未领取
		GetBtn.gameObject.SetActive(!GotState);
		ChargeGiftBtn.gameObject.SetActive(!GotState);
		// 检查是否充值过
		if (!checkChargeGemState()){
			// The label follows payment: unpaid shows the recharge prompt and paid shows the claim
			// text, matching the branch in chargeGotBtnTapped.
			GetText.text = SDGameManager.T("C5_Activity16");   // 未充值文字
		}else{
			GetText.text = SDGameManager.T("GotRewards");
		}
	}
		
	// 检查是否充值过
	public bool checkChargeGemState()       
	{
		// Scans the first 20 recharge slots and counts the player as paid as soon as any slot
		// holds 1, so the array must have at least 20 entries.
		for (int st = 0; st < 20; st++) {
			if (PersistentSingleton<SDDataManager>.Instance.playerData.firstTimeChargeStates [st] == 1) {
				return true;
			}
		}
			
		return false;
	}

	// 领取首冲礼包
	public void chargeGotBtnTapped()
	{
		// Payment is checked again at tap time, so an unpaid player reaches the store rather than
		// the rewards.
		if (checkChargeGemState()){
			StartCoroutine(IEGet5StarKnightPriest());
		}else{
			PersistentSingleton<SDGameManager>.Instance.goToStore (playerInfoController, true);
		}
	}

	public IEnumerator IEGet5StarKnightPriest(){
		// The scale is reset to one before the fade-in so the claim animation shows at full size
		// each time.
		getKnightAnim.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(getKnightAnim);
		PersistentSingleton<SDGameManager>.Instance.audioManager.PlayButtonSound(7);
		// The waits pace the sequence: 1.1 s of claim animation, then 0.3 s for its fade-out, and
		// then the hero panel appears.
		yield return new WaitForSeconds(1.1f);
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(getKnightAnim);
		yield return new WaitForSeconds(0.3f);

		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(rareHeroInfoPanel);
		// 获得随机5星骑士|牧师信息
		getRandomRareKnightPriest();
		// 展示 信息
		var info = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		info.initHeroInfoPanel();
		// 展示获得提示文字
		info.getRareKnigts();
		// 获取  领取物品
		PersistentSingleton<SDDataManager>.Instance.settingData.ChargeGiftGotState = true;
		// Refreshing right after the flag is saved hides both buttons.
		initChargeGiftState ();
		// 领取物品
		PersistentSingleton<SDDataManager>.Instance.AddCoin(58888);
		PersistentSingleton<SDDataManager>.Instance.addMaterial(10001, 100);
		PersistentSingleton<SDDataManager>.Instance.addMaterial(10006, 100);
		PersistentSingleton<SDDataManager>.Instance.addMaterial(10011, 100);
		PersistentSingleton<SDDataManager>.Instance.addMaterial(10016, 100);
		// 领取提示文字
		string txt = SDGameManager.T("GetCoins") +" "+ 58888;
		string txt1 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(10001) + "+100";
		string txt2 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(10006) + "+100";
		string txt3 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(10011) + "+100";
		string txt4 = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(10016) + "+100";
		// Each reward gets its own popout, spaced 0.2 s apart.
		SLPopoutController.CreatePopoutMessage (txt, 901);
		yield return new WaitForSeconds(0.2f);
		SLPopoutController.CreatePopoutMessage (txt1, 901);
		yield return new WaitForSeconds(0.2f);
		SLPopoutController.CreatePopoutMessage (txt2, 901);
		yield return new WaitForSeconds(0.2f);
		SLPopoutController.CreatePopoutMessage (txt3, 901);
		yield return new WaitForSeconds(0.2f);
		SLPopoutController.CreatePopoutMessage (txt4, 901);
	}
		
	// 计算随机获得的5星英雄
	public void getRandomRareKnightPriest(){
		// 稀有度
		int rare = 2;
		// 等级
		int rareLevel = 5;
		// 初始化随机英雄
		int heroId = rare * 100000 + Random.Range (20000 * (rareLevel - 1), 20000 * rareLevel);
			
		// Experience is rolled inside the band for the same level as the hero.
		Number exp = getRandomExpByLevel (rareLevel);
			
		var info = rareHeroInfoPanel.GetComponent<RTHeroInfo>();
		// The id, experience and level are stored on RTHeroInfo before initHeroInfoPanel renders
		// it. heroId is 200000 plus Random.Range(80000, 100000), whose upper bound is exclusive,
		// so it falls in 280000 to 299999.
		info.currentSelectHeroId = heroId;
		info.currentSelectHeroExp = exp;
		info.currentSelectHeroLv = rareLevel;

		info.initHeroInfoPanel();
	}
	// 等级的随机经验
	public Number getRandomExpByLevel(int lv){
		Number ret = Number.Zero;
		int exp = 0;
		int level = PersistentSingleton<SDDataManager>.Instance.getMainCastleLevel ();
		int maxlimit = 10000;

		// Each level maps to an experience band with an exclusive upper bound; level 5 yields 1750
		// to 2474. Min against maxlimit changes no band, and a level outside 1 to 5 leaves exp at
		// 0.
		if (lv == 1) {
			exp = Random.Range (0, Mathf.Min (100, maxlimit));
		} else if (lv == 2) {
			exp = Random.Range (100, Mathf.Min (325, maxlimit));
		} else if (lv == 3) {
			exp = Random.Range (325, Mathf.Min (675, maxlimit));
		} else if (lv == 4) {
			exp = Random.Range (675, Mathf.Min (1750, maxlimit));
		} else if (lv == 5) {
			exp = Random.Range (1750, Mathf.Min (2475, maxlimit));
		}
		// The rolled value reaches Number as its decimal string.
		ret = new Number (string.Empty + exp);
		return ret;
	}
		
	// 首冲礼包按钮
	public void chargeGiftBtnTapped()
	{
		// Fades the panel in, then refreshes the buttons from the latest saved flag and payment
		// state.
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);
		initChargeGiftState ();
	}
	// 关闭按钮
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}
}
