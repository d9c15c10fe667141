/*
 * Runs the mana gift shop panel. Opening the panel turns the saved end time into remaining seconds
 * and shows the mana entry button only while time remains. Update then ticks remainT down every
 * frame into a days and hours:minutes:seconds label, and it re-initialises the panel when the
 * count reaches zero. Three buy handlers spend diamonds on fixed items: two pick one of four
 * potions at random after checking potion space, and the third grants one material. Any shortfall
 * of diamonds opens the store.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RTManaGift : MonoBehaviour                                              // 法力活动面板
{
	public Text cdTimeText;                                                          // 是钮CD时间
	public bool activityState;                                                        // 活动状态
	private float t;
	/// <summary>
	/// These are the seconds left. Update ticks only while the value is non-negative, and
	/// initManaGiftPanel resets it.
	/// </summary>
	public double remainT = 0; 

	public Transform manBtn;                                                          // 法力按钮

	public SLPlayerInfoController playerInfoController;

	public void initManaGiftPanel(){
		var savedDateTime =  PersistentSingleton<SDDataManager>.Instance.playerData.manaGiftEndTime;

		// When this setting is off, a fixed end time replaces the saved one.
		if (!PersistentSingleton<SDDataManager>.Instance.settingData.show7Days0524) {
			savedDateTime = "20190530235959";   // 结束时间 2019.05.30
		}

		DateTime savedDate = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();	
		// TryParseExact always writes savedDate, so the result depends only on the 14-digit
		// string. An unparsable string gives DateTime.MinValue, a negative remainder and a hidden
		// button.
		DateTime.TryParseExact(savedDateTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out savedDate);
		// time remain
		var timeleft = savedDate.Subtract (PersistentSingleton<SDDataManager>.Instance.getMyCurrTime());
		// TimeUp is shown until the next Update overwrites it with the countdown.
		cdTimeText.text = SDGameManager.T ("TimeUp");
		// The value is truncated to whole seconds. remainT is a double, so Update can subtract
		// fractional frame times from it.
		remainT = (int)timeleft.TotalSeconds;

		// The button and activityState both depend on whether any time remains.
		manBtn.gameObject.SetActive (remainT > 0);
		activityState = remainT > 0;
	}

	void Update(){
		// A negative remainder stops the countdown and leaves the label unchanged.
		if(remainT < 0){
			return;
		}
		remainT = remainT - Time.deltaTime;
		// 计算 天 时 分 秒
		int hour = (int)remainT / 3600;
		int min = ((int)remainT % 3600) / 60;
		int sec = ((int)remainT % 60);

		string str = ((hour < 10) ? "0" : "") + hour + ":"
			+ ((min < 10) ? "0" : "") + min + ":"
			+ ((sec < 10) ? "0" : "") + sec; 

		// Above 24 hours the days are split out, so the same 90061 s shows 1 day, then 01:01:01.
		if (hour > 24) {
			int days = hour / 24;
			hour = hour % 24;
			str = days + SDGameManager.T ("C5_Days") + " "
			+ ((hour < 10) ? "0" : "") + hour + ":"
			+ ((min < 10) ? "0" : "") + min + ":"
			+ ((sec < 10) ? "0" : "") + sec; 
		}

		cdTimeText.text = str;  
		// 展示倒计时结束
		if (remainT <= 0) {
			// On expiry the panel re-initialises from the clock, which hides the button and
			// normally leaves remainT non-positive.
			cdTimeText.text = SDGameManager.T ("TimeUp");
			initManaGiftPanel ();
		}
	}
		
	// 购买法力礼包  此版本程序写死
	public void buyBtn1Tapped()
	{
		// A full potion inventory blocks the purchase before diamonds are checked.
		if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false)) {
			string str = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage (str, 901);
			return;
		}
		// This is the price in diamonds; both channel branches give the same value.
		int gem = 98;
		if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI) {
			gem = 98;
		}
		// Random.Range(0, 4) excludes 4, so it picks one of the four potion ids. Diamonds are
		// deducted only after the potion is added and announced.
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= gem) // 钻石
		{ 
			int[] ids = { 10078, 10081, 10084, 10087 };
			int potionId = ids [UnityEngine.Random.Range (0, 4)]; 
			PersistentSingleton<SDDataManager>.Instance.addPotion(potionId, false, 1);
			string txt = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(potionId) + "+" + 1;
			SLPopoutController.CreatePopoutMessage(txt, 901);
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(-gem);
		} else {
			// With too few diamonds, a message shows and the store opens with false as its second
			// argument; the recharge gift passes true.
			string str = SDGameManager.T ("DiamondNotEnough");
			SLPopoutController.CreatePopoutMessage (str, 901);
			PersistentSingleton<SDGameManager>.Instance.goToStore(playerInfoController, false);
		}
	}
	// 购买法力礼包    此版本程序写死
	public void buyBtn2Tapped()
	{
		// This handler follows the same flow as buyBtn1Tapped, with a 498-diamond price and a
		// different set of four potions.
		if (PersistentSingleton<SDDataManager>.Instance.checkPotionUpToMaxNum(false)) {
			string str = SDGameManager.T("Inventory_Full_Buy");
			SLPopoutController.CreatePopoutMessage (str, 901);
			return;
		}
		int gem = 498;
		if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI) {
			gem = 498;
		}
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= gem) // 钻石
		{ 
			int[] ids = { 10080, 10083, 10086, 10089 };
			int potionId = ids [UnityEngine.Random.Range (0, 4)]; 
			PersistentSingleton<SDDataManager>.Instance.addPotion(potionId, false, 1);
			string txt = PersistentSingleton<SDDataManager>.Instance.getPotionNameById(potionId) + "+" + 1;
			SLPopoutController.CreatePopoutMessage(txt, 901);
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(-gem);
		} else {
			string str = SDGameManager.T ("DiamondNotEnough");
			SLPopoutController.CreatePopoutMessage (str, 901);
			PersistentSingleton<SDGameManager>.Instance.goToStore(playerInfoController, false);
		}
	}

	// 购买法力礼包    
	public void buyBtn3Tapped()
	{
		// This handler grants a material, so no potion-capacity check comes before the price
		// check.
		int gem = 298;
		if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.SHANJI) {
			gem = 298;
		}
		// 钻石
		if (PersistentSingleton<SDDataManager>.Instance.GetGem() >= gem) 
		{ 
			int materialId = 10072; 
			PersistentSingleton<SDDataManager>.Instance.addMaterial(materialId, 1);
			string txt = PersistentSingleton<SDDataManager>.Instance.getMaterialNameById(materialId) + "+" + 1;
			SLPopoutController.CreatePopoutMessage(txt, 901);
			PersistentSingleton<SDDataManager>.Instance.ChangeGem(-gem);
		} else {
			string str = SDGameManager.T ("DiamondNotEnough");
			SLPopoutController.CreatePopoutMessage (str, 901);
			PersistentSingleton<SDGameManager>.Instance.goToStore(playerInfoController, false);
		}
	}

	// mana btn
	public void manaBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);
		// Every opening recomputes the countdown from the current clock.
		initManaGiftPanel ();
	}
	// 关闭按钮
	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}


}
