/*
 * Runs the forge screen. initForgePanel reads the forge level and experience from the shared
 * SDDataManager, then sets the upgrade panel, the upgrade costs and the progress bar, and passes
 * the level cap to the RTForgeMaterial on the material layer. Each of the four type buttons sets
 * that component's type and cap, rebuilds it and highlights its own button. An upgrade is
 * confirmed in a popup, paid in coins and gems, grants the experience still missing, and is
 * animated before the panel is rebuilt.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class RTForgePanel : MonoBehaviour
{
	public Text forgeLevel;
	public Text forgeTitleText;
	public Text forgeUpgradeCoinNum;
	public Text forgeUpgradeGemNum;
	public Text forgeSwordLevel;
	public Text forgeArmorLevel;
	public Text forgeStoneLevel;
	public Text forgePotionLevel;
	/// <summary>
	/// Cached by initForgePanel. upgradeBtnTapped charges these stored values, so initForgePanel
	/// must run before an upgrade is offered.
	/// </summary>
	private int forgeLv;
	private int forgeUpgradeCoin;
	private int forgeUpgradeGem;
 
	public Transform forgeUpgradePanel;
	public Transform forgeMaterialLayer;
	public SDEquipSelect equipSelect;
	public  RTBagPanel bagPanel;

	public Image[] typeBtnImages;
	public Button[]  typeBtns;
	public Text expText;
	public Image expForeImg;
	/// <summary>
	/// Length in seconds of both the bar tween and the wait in IEAddExpAnim.
	/// </summary>
	public float EVERY_LEVEL_UP_TIME = 0.5f;

	public  SLPopoutIntro popoutIntro;

	public  SLTutsManager tutsManager;

	public  SLPlayerInfoController playerInfoController;

	public  RTReddotForge redDotController;

	void Start ()
	{
	
	}
	/// <summary>
	/// The flag is saved before the tutorial starts, so the tutorial runs once per saved prefs,
	/// even if the player leaves it early.
	/// </summary>
	public void checkTut(){
		if(PlayerPrefs.GetInt("tut_forge",0) == 0){
			PlayerPrefs.SetInt("tut_forge",1);
			popoutIntro.StartTut(tutsManager.tut_forge);
		}
		
	}
	public void initForgePanel ()
	{

		checkTut();

		forgeLv = PersistentSingleton<SDDataManager>.Instance.getForgeLevel ();
		// Level 10 is treated as the cap here and in refreshProgressBar, which then shows a full
		// bar.
		if (forgeLv >= 10) {
			this.forgeUpgradePanel.gameObject.SetActive (false);
		} else {
			this.forgeUpgradePanel.gameObject.SetActive (true);
		}
		this.forgeMaterialLayer.GetComponent<RTForgeMaterial> ().forgeMaxLevel = forgeLv;
		forgeUpgradeCoin = getUpdgradeCoin ();
		forgeUpgradeGem = getUpdgradeGem ();
		this.forgeLevel.text = forgeLv + "";
		forgeUpgradeCoinNum.text = "" + new Number (forgeUpgradeCoin);
		forgeUpgradeGemNum.text = "" + forgeUpgradeGem;


		refreshProgressBar (PersistentSingleton<SDDataManager>.Instance.getCurrentForgeLvExp (),
		                   PersistentSingleton<SDDataManager>.Instance.getNextForgeLvExp ());
	}
	
	public int getUpdgradeCoin ()
	{
		// Coin cost is the missing experience times 10 times the level. With 30 experience missing
		// at level 2, the cost is 30 * 10 * 2 = 600. At level 0 both costs are 0.
		int temp = PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp () * 10 * forgeLv;
		return temp;
	}
	public int getUpdgradeGem ()
	{
		// Integer division happens before the multiply. With 30 missing at level 2, the cost is 30
		// / 3 * 2 = 20 gems; with 2 missing it is 0.
		int temp = PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp () / 3 * forgeLv;
		return temp;
	}
	/// <summary>
	/// Opens the type the red dot points to. With no red dot it falls back to handheld. With a red
	/// dot on any other type, no panel opens.
	/// </summary>
	public void forgeMaterialEnoughBtnTapped(){
		if(redDotController.isShowRedDot){
			if(redDotController.forgeType == SDConstants.ForgeType.Handheld){
				forgeHandheldBtnTapped();
			}else if(redDotController.forgeType== SDConstants.ForgeType.Armor){
				forgeArmorBtnTapped();
			}else if(redDotController.forgeType== SDConstants.ForgeType.Stone){
				forgeStoneBtnTapped();
			}else if(redDotController.forgeType== SDConstants.ForgeType.Potion){
				forgePotionBtnTapped();
			}
		}else{
			forgeHandheldBtnTapped();
		}
	}
	/// <summary>
	/// The four type handlers differ only in title key, forge type, level cap and button index.
	/// Scale is reset to one before the fade-in.
	/// </summary>
	public void forgeHandheldBtnTapped ()
	{
		this.forgeTitleText.text = SDGameManager.T("ForgeWeapon");
	
		this.forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (this.forgeMaterialLayer);
		var mat = forgeMaterialLayer.GetComponent<RTForgeMaterial> ();
		mat.forgeMaxLevel = forgeLv;
		mat.forgeType = SDConstants.ForgeType.Handheld;
		mat.initForgeMaterialPanel ();
		setTypeBtnActived(0);
	}
	public void forgeArmorBtnTapped ()
	{
		this.forgeTitleText.text = SDGameManager.T("ForgeAmor");
	
		this.forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (this.forgeMaterialLayer);
		var mat = forgeMaterialLayer.GetComponent<RTForgeMaterial> ();
		mat.forgeMaxLevel = forgeLv;
		mat.forgeType = SDConstants.ForgeType.Armor;
		mat.initForgeMaterialPanel ();
		setTypeBtnActived(1);
	}
	public void forgeStoneBtnTapped ()
	{
		this.forgeTitleText.text = SDGameManager.T("ForgeRing");
	
		this.forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (this.forgeMaterialLayer);
		var mat = forgeMaterialLayer.GetComponent<RTForgeMaterial> ();
		mat.forgeMaxLevel = forgeLv;
		mat.forgeType =SDConstants.ForgeType.Stone;
		mat.initForgeMaterialPanel ();
		setTypeBtnActived(2);
	}
	public void forgePotionBtnTapped ()
	{
		this.forgeTitleText.text = SDGameManager.T("ForgePotion");
	
		this.forgeMaterialLayer.localScale = Vector3.one;
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn (this.forgeMaterialLayer);
		var mat = forgeMaterialLayer.GetComponent<RTForgeMaterial> ();
		// Potions are capped at level 5, so forge level 8 yields a cap of 5.
		mat.forgeMaxLevel =  Mathf.Min(5, forgeLv);
		mat.forgeType = SDConstants.ForgeType.Potion;
		mat.initForgeMaterialPanel ();
		setTypeBtnActived(3);
	}
	/// <summary>
	/// Index order is handheld 0, armor 1, stone 2, potion 3. The chosen button gets sprite 1 and
	/// is disabled so it can't be tapped again; the others get sprite 0 and stay enabled.
	/// </summary>
	public void setTypeBtnActived(int index){
		for (int i = 0; i < typeBtnImages.Length; i++) {
			if(i == index){
				typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[1];
				this.typeBtns[i].enabled = false;
			}else{
				typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[0];
				this.typeBtns[i].enabled = true;
			}
		}
	}
	public void upgradeBtnTapped ()
	{
		string alertMessage = string.Format(SDGameManager.T("UpgradeForgeNowPriceText"), forgeUpgradeCoin,forgeUpgradeGem); 
		SLPopoutController.CreatePopoutAlert ("", alertMessage, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimOrCancel, (c, d) => {
			if(d==SLPopoutController.PopoutWindowAlertActionType.OnConfirm){
				
				
				// Both balances are checked before either is spent, so a failed purchase takes
				// nothing.
				if(PersistentSingleton<SDDataManager>.Instance.GetCoin () >= forgeUpgradeCoin && PersistentSingleton<SDDataManager>.Instance.GetGem ()>=forgeUpgradeGem){
					
					PersistentSingleton<SDDataManager>.Instance.SubCoin (forgeUpgradeCoin);
					
					PersistentSingleton<SDDataManager>.Instance.ChangeGem (-forgeUpgradeGem);
					
					// Grants exactly the missing experience, so one paid upgrade always reaches
					// the next level.
					PersistentSingleton<SDDataManager>.Instance.addForgeExp(PersistentSingleton<SDDataManager>.Instance.getNextForgeLvLackExp ());
					
					StartCoroutine(IEAddExpAnim());
					
				}
				else{
					
					string temp = "";
					// A coin shortfall is reported first. The store opens only when coins suffice
					// but gems fall short.
					if (PersistentSingleton<SDDataManager>.Instance.GetCoin () < forgeUpgradeCoin) {
						temp = SDGameManager.T("CoinsNotEnough");
					} else {
						temp = SDGameManager.T("DiamondNotEnough");
						playerInfoController.inPurchaseStoreBtnTapped();
					}
					SLPopoutController.CreatePopoutMessage (temp, 901, null);
				}
				
			}
		} , "con");
	}
	public void addForgeExp(){
		StartCoroutine(IEAddExpAnim());
	}
	
	/// <summary>
	/// Compares the new experience ratio with the bar's current width. A larger ratio means the
	/// level did not change, so the bar grows to that ratio. Otherwise the level rolled over; for
	/// example, a bar at 0.4 drops to a ratio of 0. In that case the bar fills to 1, and
	/// initForgePanel then resets it to the new level's real ratio and a success message is shown.
	/// </summary>
	public IEnumerator IEAddExpAnim() {
		//每一级0.5s
		float originScaleX = expForeImg.transform.localScale.x;
		// The float casts stop integer division, which would give 0 for any partly filled level.
		float scale = (float)PersistentSingleton<SDDataManager>.Instance.getCurrentForgeLvExp () / (float)PersistentSingleton<SDDataManager>.Instance.getNextForgeLvExp ();

		if (scale > originScaleX) {
			expForeImg.transform.DOScale (new Vector3 (scale, 1, 1), EVERY_LEVEL_UP_TIME);
			yield return new WaitForSeconds (EVERY_LEVEL_UP_TIME);
			initForgePanel ();
		} else {
			expForeImg.transform.DOScale (new Vector3 (1, 1, 1), EVERY_LEVEL_UP_TIME);
			yield return new WaitForSeconds (EVERY_LEVEL_UP_TIME);
				initForgePanel ();
				string message = SDGameManager.T ("UpgradeSuccess");
				SLPopoutController.CreatePopoutMessage (message, 901, null);
		}
		
	}

	public void refreshProgressBar (int exp, int nextLvExp)
	{
		// At the cap, the label replaces the numbers and the division is skipped.
		if (forgeLv >= 10) {
			this.expText.text = SDGameManager.T("MAXLevel");
			this.expForeImg.transform.localScale = new Vector3 (1, 1, 1);
		} else {
			this.expText.text = exp + "/" + nextLvExp;
			float scale = (float)exp / (float)nextLvExp;
			this.expForeImg.transform.localScale = new Vector3 (scale, 1, 1);
		}
	}
	/// <summary>
	/// Rechecks the red dot before hiding. The equipment-select and bag panels are rebuilt only
	/// when they are assigned and currently active.
	/// </summary>
	public void closeBtnTapped ()
	{
		redDotController.CheckRedDot ();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut (transform);
		if (equipSelect != null && equipSelect.gameObject.activeSelf) {
			
			equipSelect.InitEquipSelectPanel ();
		} 
		if (bagPanel != null && bagPanel.gameObject.activeSelf) {	
			bagPanel.initQuickSellBtn();
			bagPanel.initBagPanel ();
		}

	}
}
