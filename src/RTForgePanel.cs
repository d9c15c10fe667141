/*
 * Drives the forge screen. initForgePanel reads the forge level and experience from SDDataManager,
 * hides the upgrade panel at level 10, prices the upgrade and redraws the experience bar by
 * scaling expForeImg on x. Each type button opens the shared RTForgeMaterial layer with a type and
 * a level cap, then setTypeBtnActived highlights that button by index 0 to 3. An upgrade spends
 * coins and gems, adds the missing experience, then IEAddExpAnim tweens the bar and calls
 * initForgePanel again. Every type button handler returns early while
 * RTForgeMaterial.isProcessForge is true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class RTForgePanel : MonoBehaviour
{
	// 锻造等级和标题
	[Header ("锻造等级和标题")]
	public Text forgeLevel;
	public Text forgeTitleText;
	public Text forgeUpgradeCoinNum;
	public Text forgeUpgradeGemNum;

	public Text forgeSwordLevel;
	public Text forgeArmorLevel;
	public Text forgeStoneLevel;
	public Text forgePotionLevel;

	/// <summary>
	/// Cached by initForgePanel and read by the price methods, the type buttons and
	/// refreshProgressBar, so it must be set before any of them run.
	/// </summary>
	private int forgeLv;

	/// <summary>
	/// Computed in initForgePanel and charged by upgradeBtnTapped, so they only change on the next
	/// init.
	/// </summary>
	private int forgeUpgradeCoin;
	private int forgeUpgradeGem;

	public Transform forgeUpgradePanel;

	// 锻造材料界面
	[Header ("锻造材料界面")]
	public Transform forgeMaterialLayer;

	// 装备选择列表
	[Header ("装备选择列表")]
	public SDEquipSelect equipSelect;

	// 强化背包列表
	[Header ("强化背包列表")]
	public RTBagPanel bagPanel;
	// 类型按钮图片
	public Image[] typeBtnImages;
	/// <summary>
	/// Indexed in step with typeBtnImages; setTypeBtnActived loops over typeBtnImages.Length, so
	/// this array must be at least as long.
	/// </summary>
	public Button[] typeBtns;

	// 经验百分比
	[Header ("经验百分比")]
	public Text expText;
	public Image expForeImg;
	/// <summary>
	/// Seconds for both the bar tween and the coroutine wait, so initForgePanel runs right as the
	/// tween ends.
	/// </summary>
	public float EVERY_LEVEL_UP_TIME = .5f;

	// 教学气泡和教学管理
	[Header ("教学气泡和教学管理")]
	public SLPopoutIntro popoutIntro;
	public SLTutsManager tutsManager;

	public SLPlayerInfoController playerInfoController;
	public RTReddotForge redDotController;

	private void Start ()
	{
	}

	/// <summary>
	/// The flag is set to 1 before the tutorial starts, so it plays once, and only when the flag is
	/// 0.
	/// </summary>
	public void checkTut ()
	{
		if (SDDataManager.Instance.settingData.tut_forge == 0) {
			SDDataManager.Instance.settingData.tut_forge = 1;
			popoutIntro.StartTut (tutsManager.tut_forge);
		}
	}

	public void initForgePanel ()
	{
		// Clears the busy flag so the type buttons are not left blocked when the panel is
		// reopened.
		forgeMaterialLayer.GetComponent <RTForgeMaterial> ().isProcessForge = false;
		checkTut ();
		forgeLv = SDDataManager.Instance.getForgeLevel ();
		// Level 10 or above hides the upgrade panel; refreshProgressBar uses the same cap.
		if (forgeLv >= 10) {
			forgeUpgradePanel.gameObject.SetActive (false);
		} else {
			forgeUpgradePanel.gameObject.SetActive (true);
		}
		forgeMaterialLayer.GetComponent <RTForgeMaterial> ().forgeMaxLevel = forgeLv;
		// forgeLv must be assigned first, since both prices multiply by it.
		forgeUpgradeCoin = getUpdgradeCoin ();
		forgeUpgradeGem = getUpdgradeGem ();

		forgeLevel.text = forgeLv + "";
		forgeUpgradeCoinNum.text = "" + new Number (forgeUpgradeCoin);
		forgeUpgradeGemNum.text = "" + forgeUpgradeGem;

		refreshProgressBar (SDDataManager.Instance.getCurrentForgeLvExp (), SDDataManager.Instance.getNextForgeLvExp ());
	}

	/// <summary>
	/// Missing experience times 10 times level: 40 missing at level 3 costs 40 * 10 * 3 = 1200
	/// coins.
	/// </summary>
	public int getUpdgradeCoin ()
	{
		return SDDataManager.Instance.getNextForgeLvLackExp () * 10 * forgeLv;

	}

	public int getUpdgradeGem ()
	{
		// Integer division comes before the multiply: 40 missing at level 3 gives 40 / 3 = 13,
		// then 13 * 3 = 39 gems; under 3 missing costs 0 gems.
		return SDDataManager.Instance.getNextForgeLvLackExp () / 3 * forgeLv;
	}

	// 锻造材料足够按钮按下
	public void forgeMaterialEnoughBtnTapped ()
	{
		// With a red dot showing, opens the panel matching redDotController.forgeType; otherwise
		// it falls back to weapons.
		if (redDotController.isShowRedDot) {
			if (redDotController.forgeType == SDConstants.ForgeType.Handheld) {
				forgeHandheldBtnTapped ();
			} else if (redDotController.forgeType == 0) {
				forgeArmorBtnTapped ();
			} else if (redDotController.forgeType == SDConstants.ForgeType.Stone) {
				forgeStoneBtnTapped ();
			} else if (redDotController.forgeType == SDConstants.ForgeType.Potion) {
				forgePotionBtnTapped ();
			}
		} else {
			forgeHandheldBtnTapped ();
		}
	}
	// 锻造手持按钮按下
	public void forgeHandheldBtnTapped ()
	{
		// Ignores taps while a forge is in progress, so the type and level cap can't change
		// mid-forge.
		if (forgeMaterialLayer.GetComponent <RTForgeMaterial> ().isProcessForge == true) {
			return;
		}
		forgeTitleText.text = SDGameManager.T ("ForgeWeapon");
		// Restores full scale before the fade-in, since the layer may have been shrunk when
		// hidden.
		forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (forgeMaterialLayer);

		RTForgeMaterial material = forgeMaterialLayer.GetComponent <RTForgeMaterial> ();
		material.forgeMaxLevel = forgeLv;
		material.forgeType = SDConstants.ForgeType.Handheld;
		material.initForgeMaterialPanel ();
		setTypeBtnActived (0);
	}
	// 锻造防具按钮按下
	public void forgeArmorBtnTapped ()
	{
		if (forgeMaterialLayer.GetComponent <RTForgeMaterial> ().isProcessForge == true) {
			return;
		}
		forgeTitleText.text = SDGameManager.T ("ForgeAmor");
		forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (forgeMaterialLayer);

		RTForgeMaterial material = forgeMaterialLayer.GetComponent <RTForgeMaterial> ();
		material.forgeMaxLevel = forgeLv;
		material.forgeType = SDConstants.ForgeType.Armor;
		material.initForgeMaterialPanel ();
		setTypeBtnActived (1);
	}

	// 锻造宝石按钮按下
	public void forgeStoneBtnTapped ()
	{
		if (forgeMaterialLayer.GetComponent <RTForgeMaterial> ().isProcessForge == true) {
			return;
		}
		forgeTitleText.text = SDGameManager.T ("ForgeRing");
		forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (forgeMaterialLayer);

		RTForgeMaterial material = forgeMaterialLayer.GetComponent <RTForgeMaterial> ();
		material.forgeMaxLevel = forgeLv;
		material.forgeType = SDConstants.ForgeType.Stone;
		material.initForgeMaterialPanel ();
		setTypeBtnActived (2);
	}

    // 锻造药水按钮按下
    public void forgePotionBtnTapped ()
    {
        if (forgeMaterialLayer.GetComponent<RTForgeMaterial>().isProcessForge == true)
        {
            return;
        }
        forgeTitleText.text = SDGameManager.T("ForgePotion");
        forgeMaterialLayer.localScale = Vector3.one;
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(forgeMaterialLayer);

        RTForgeMaterial material = forgeMaterialLayer.GetComponent<RTForgeMaterial>();
        // Potions are capped at level 5: forge level 8 gives 5, level 3 gives 3.
        material.forgeMaxLevel = Mathf.Min(5, forgeLv);
        material.forgeType = SDConstants.ForgeType.Potion;
        material.initForgeMaterialPanel();
        setTypeBtnActived(3);
    }


    /// <summary>
    /// The chosen button gets sprite 1 and is disabled so it can't be tapped again; all others get
    /// sprite 0 and are re-enabled.
    /// </summary>
    public void setTypeBtnActived(int index)
	{
		for (int i = 0; i < typeBtnImages.Length; i++) {
			if (i == index) { 
				typeBtnImages [i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps [1];
				typeBtns [i].enabled = false;
			} else {
				typeBtnImages [i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps [0];
				typeBtns [i].enabled = true;
			}
		}
	}

    // 升级按钮按下
    public void upgradeBtnTapped()
    {
        // Shows the prices cached at the last init.
        string messageText = string.Format(SDGameManager.T("UpgradeForgeNowPriceText"), forgeUpgradeCoin, forgeUpgradeGem);
        SLPopoutController.CreatePopoutAlert(string.Empty,
            messageText,
            901, true,
            SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel,
        (c, d) =>
        {
            if (d == SLPopoutController.PopoutWindowAlertActionType.OnConfirm)
            {
                // Checks both currencies before spending either, so a shortage never takes a
                // partial payment.
                if (SDDataManager.Instance.GetCoin() >= forgeUpgradeCoin
                    && SDDataManager.Instance.GetGem() >= forgeUpgradeGem)
                {
                    SDDataManager.Instance.SubCoin(forgeUpgradeCoin);
                    SDDataManager.Instance.ChangeGem(-forgeUpgradeGem);
                    // Adds exactly the experience still lacking for the next level.
                    SDDataManager.Instance.addForgeExp(SDDataManager.Instance.getNextForgeLvLackExp());
                    StartCoroutine(IEAddExpAnim());
                }
                else
                {
                    string message = string.Empty;
                    // A coin shortage is reported first; the store opens only when coins suffice
                    // and gems do not.
                    if (SDDataManager.Instance.GetCoin() < forgeUpgradeCoin)
                    {
                        message = SDGameManager.T("CoinsNotEnough");
                    }
                    else
                    {
                        message = SDGameManager.T("DiamondNotEnough");
                        SDGameManager.Instance.goToStore(playerInfoController, false);
                    }
                    SLPopoutController.CreatePopoutMessage(message, 901);
                }
            }
        }, "con");

    }
    // 增加强化等级经验
    public void addForgeExp()
	{
		StartCoroutine (IEAddExpAnim ());
	}
	// 每个等级的动画
	public IEnumerator IEAddExpAnim ()
	{
		// Compares the new fill ratio with the bar's current scale. A larger ratio tweens to it; a
		// ratio that dropped after the level rolled over (bar 0.6, new ratio 0) fills the bar to 1
		// and then shows the success message.
		float originScaleX = expForeImg.transform.localScale.x;
		float scale = (float)SDDataManager.Instance.getCurrentForgeLvExp () / (float)SDDataManager.Instance.getNextForgeLvExp ();
		if (scale > originScaleX) {

			expForeImg.transform.DOScale (new Vector3 (scale, 1f, 1f), EVERY_LEVEL_UP_TIME);
			yield return new WaitForSeconds (EVERY_LEVEL_UP_TIME);
			// Redraws the level, prices and bar with the final values once the tween is over.
			initForgePanel ();
			
		} else {
			expForeImg.transform.DOScale (new Vector3 (1f, 1f, 1f), EVERY_LEVEL_UP_TIME);
			yield return new WaitForSeconds (EVERY_LEVEL_UP_TIME);
			initForgePanel ();
			string message = SDGameManager.T ("UpgradeSuccess");
			SLPopoutController.CreatePopoutMessage (message, 901);
		}

	}
	// 进度条刷新
	public void refreshProgressBar (int exp, int nextLvExp)
	{
		// At max level it shows the max text and a full bar and skips the division.
		if (forgeLv >= 10) {
			expText.text = SDGameManager.T ("MAXLevel");
			expForeImg.transform.localScale = new Vector3 (1f, 1f, 1f);
			return;
		}
		expText.text = exp + "/" + nextLvExp;
		// For example, 30 of 120 gives 0.25, a quarter-width bar.
		float scale = (float)exp / (float)nextLvExp;
		expForeImg.transform.localScale = new Vector3 (scale, 1f, 1f);
	}
	// 锻造界面关闭按下
	public void closeBtnTapped ()
	{
		// Rechecks the red dot and fades out, then reinitializes the equipment list and bag only
		// if they are active.
		redDotController.CheckRedDot ();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (this.transform);
        if (equipSelect != null && equipSelect.gameObject.activeSelf)
        {
            equipSelect.InitEquipSelectPanel();
        }

        if (bagPanel != null && bagPanel.gameObject.activeSelf)
        {
            bagPanel.initQuickSellBtn();
            bagPanel.initBagPanel();

        }
    }
}
