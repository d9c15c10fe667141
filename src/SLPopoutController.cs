/*
 * Builds popout windows from prefabs and routes the player's answer back to the caller. Every
 * static factory goes through Create, which picks the prefab path, instantiates it, stores the
 * alert flag and callback on the new instance and fills the title, content and cancel button; the
 * factories for richer windows then fill their extra fields on the returned instance. A tap on a
 * button ends in Close, which calls the callback before the window is destroyed, while a message
 * instead runs its own timed coroutine. isShowingPopout reads the per-instance isAlert flags
 * across the scene, the only state shared between windows.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's popout windows. Each static Create* builds a window from its prefab under
/// Resources/Windows: conPath when it names one there ("Windows/PopoutGemRewardConfirmCon"), else
/// the method's own window ("con" and "" take that). The window's confirm and cancel buttons call
/// the action callback with OnConfirm or OnCancel and then close it. A message closes by itself.
/// The int every call passes (901, or 904 to 909 for the castle's messages) is the window's
/// number, which nothing here reads; the bool, always true, makes it an alert that holds the back
/// key while it shows.
/// </summary>
public class SLPopoutController : MonoBehaviour
{
	/// <summary>
	/// The type's only effect here is in Create: ConfrimOrCancel shows the cancel button,
	/// ConfrimMessage hides it, leaving only confirm.
	/// </summary>
	public enum PopoutWindowAlertType
	{
		ConfrimOrCancel,
		ConfrimMessage
	}

	/// <summary>
	/// Callbacks receive one of these from Close; OnConfirm2 comes only from confirm2BtnTapped, for
	/// windows with a second confirm button.
	/// </summary>
	public enum PopoutWindowAlertActionType
	{
		OnConfirm,
		OnCancel,
		OnConfirm2
	}

	/// <summary>
	/// Create writes these three on every window, so every prefab it loads needs them assigned or
	/// Create throws a NullReferenceException.
	/// </summary>
	public Text titleText;
	public Text contentText;
	public Button cancelBtn;

	// What some windows show besides their text: the stats after a level up, the items and the
	// numbers of a reward.
	public Text content2Text;
	/// <summary>
	/// Only the factories for the windows that show them write these, so a prefab may leave them
	/// unassigned as long as only its own factory loads it.
	/// </summary>
	public Image itemImg;
	public Text itemNameText;
	public Image item2Img;
	public Text item2NameText;
	public Text num1Text;
	public Text num2Text;
	public Text num3Text;

	/// <summary>
	/// Seconds before a message destroys itself, read when IECloseMessage starts waiting, right
	/// after the message is built.
	/// </summary>
	public float messageLastTime = 2f;

	/// <summary>
	/// Set by Create and may be null; Close then skips the call, and messages always pass null.
	/// </summary>
	private Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback;
	/// <summary>
	/// Set from the bool the factory gets; messages pass false, so they never count in
	/// isShowingPopout.
	/// </summary>
	private bool isAlert;

	/// <summary>
	/// True while an alert waits for its confirm or cancel.
	/// </summary>
	public static bool isShowingPopout
	{
		get
		{
			// FindObjectsOfType scans the scene at each read and finds only active objects, so a
			// window that Close has deactivated no longer counts even before Destroy removes it at
			// frame end.
			foreach (SLPopoutController popout in FindObjectsOfType<SLPopoutController>())
			{
				if (popout.isAlert)
				{
					return true;
				}
			}
			return false;
		}
	}

	private static SLPopoutController Create(string window, string conPath, string title, string content, bool isAlert, PopoutWindowAlertType type, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback)
	{
		// For example, in CreatePopoutAlert a conPath of "con" or null gives
		// "Windows/PopoutConfirmCon", while "Windows/PopoutGemRewardConfirmCon" is used as it
		// stands; the prefix test is case sensitive.
		string path = (conPath != null && conPath.StartsWith("Windows/")) ? conPath : "Windows/" + window;
		// Resources.Load returns null when no prefab exists at the path, and Instantiate then
		// throws, so a misspelled window name fails here.
		GameObject prefab = Resources.Load<GameObject>(path);
		// GetComponent looks only on the prefab's root object, so the controller must sit there.
		SLPopoutController popout = Instantiate(prefab).GetComponent<SLPopoutController>();
		popout.isAlert = isAlert;
		popout.actionCallback = actionCallback;
		popout.titleText.text = title;
		popout.contentText.text = content;
		popout.cancelBtn.gameObject.SetActive(type == PopoutWindowAlertType.ConfrimOrCancel);
		return popout;
	}

	/// <summary>
	/// A missing sprite makes Resources.Load return null, which is assigned as is instead of
	/// failing.
	/// </summary>
	private static void SetIcon(Image img, string sprite)
	{
		img.sprite = Resources.Load<Sprite>(sprite);
	}

	/// <summary>
	/// The message has an empty title, no callback and isAlert false.
	/// </summary>
	public static void CreatePopoutMessage(string message, int windowId = GlobalConstants.PopoutWindowAlert, string conPath = null)
	{
		SLPopoutController popout = Create("PopoutMessage", conPath, string.Empty, message, false, PopoutWindowAlertType.ConfrimMessage, null);
		// The coroutine runs on the new window itself, so it stops with the window if something
		// else destroys it first.
		popout.StartCoroutine(popout.IECloseMessage());
	}

	/// <summary>
	/// The Long and Long2 variants below differ from this only in the prefab they name.
	/// </summary>
	public static void CreatePopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreatePopoutAlertLong(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutConfirmConLong", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreatePopoutAlertLong2(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutConfirmConLong2", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// The caller names the window: window "PopoutRateCon" with the default conPath loads
	/// Windows/PopoutRateCon, the same prefab RatePopout uses.
	/// </summary>
	public static void CreateAnnoucePopout(string window, string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create(window, conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void RatePopout(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutRateCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void FeedbackPopout(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutFeedbackCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// No video: confirm spends an ads ticket.
	/// </summary>
	public static void PurchasePopoutAds1(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutPurchaseAds1", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// No video and no ticket: confirm tries a ticket, the second confirm pays gems.
	/// </summary>
	public static void PurchasePopoutAds2(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutPurchaseAds2", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateCoinRewardsPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutCoinRewardConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateGemRewardsPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutGemRewardConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateFreeCoinPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutFreeCoinConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateFirstAdsExplainPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutConfirmAdsExplain", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// The title is the price, e.g. "500".
	/// </summary>
	public static void CreateForgeUnlockPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutForgeUnlockConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateJobsUnlockPopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutJobsUnlockConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateNoviceGiftPurchasePopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutNoviceGiftPurchaseConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateDailyNoviceGiftPurchasePopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutDailyNoviceGiftPurchaseConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	public static void CreateVipStorePurchasePopoutAlert(string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutVipStorePurchaseConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// This window has no title parameter; Create gets an empty string for it.
	/// </summary>
	public static void CreateSJGif1PopoutAlert(string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		Create("PopoutSJGif1Popout", conPath, string.Empty, content, isAlert, confirmPopoutType, actionCallback);
	}

	/// <summary>
	/// A knight's stats before and after training.
	/// </summary>
	public static void CreateTrainLvUpPopoutAlert(string title, string before, string after, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		// before goes to contentText through Create and after to content2Text, so the prefab must
		// have content2Text assigned.
		SLPopoutController popout = Create("PopoutTrainConfirmCon", conPath, title, before, isAlert, confirmPopoutType, actionCallback);
		popout.content2Text.text = after;
	}

	/// <summary>
	/// Wood, stone and copper got, e.g. from the mines.
	/// </summary>
	public static void CreateMaterialRewardsPopoutAlert(string title, string content, string wood, string stone, string copper, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		// The three counts are shown as passed, with no formatting, in num1Text to num3Text.
		SLPopoutController popout = Create("PopoutMaterialRewardConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
		popout.num1Text.text = wood;
		popout.num2Text.text = stone;
		popout.num3Text.text = copper;
	}

	/// <summary>
	/// The subscriber's daily gift: two materials (icon name, name, count) and gems.
	/// </summary>
	public static void CreateDailySubRewardPopoutAlert(string icon1, string name1, string icon2, string name2, string gemNum, string num1, string num2, string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		// Note the mapping: gemNum goes to num1Text, num1 to num2Text and num2 to num3Text; icon1
		// and icon2 are file names under Sprites/Material_assets.
		SLPopoutController popout = Create("PopoutDailyReward", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
		SetIcon(popout.itemImg, "Sprites/Material_assets/" + icon1);
		popout.itemNameText.text = name1;
		SetIcon(popout.item2Img, "Sprites/Material_assets/" + icon2);
		popout.item2NameText.text = name2;
		popout.num1Text.text = gemNum;
		popout.num2Text.text = num1;
		popout.num3Text.text = num2;
	}

	/// <summary>
	/// The novice gift bought: its equipment (image, name) and the coins in the content.
	/// </summary>
	public static void CreateNoviceGiftBuySuccessPopoutAlert(string icon, string name, string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		// This and the daily variant below load the same prefab; this one leaves num1Text and
		// num2Text as the prefab has them.
		SLPopoutController popout = Create("PopoutNoviceGiftPurchaseSuccessConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
		SetIcon(popout.itemImg, "Sprites/EquipImage/" + icon);
		popout.itemNameText.text = name;
	}

	/// <summary>
	/// The daily gift bought: goodNum of a potion (image, name), gemNum gems and the coins in the
	/// content.
	/// </summary>
	public static void CreateDailyNoviceGiftBuySuccessPopoutAlert(int goodNum, int gemNum, string icon, string name, string title, string content, int windowId, bool isAlert, PopoutWindowAlertType confirmPopoutType, Action<SLPopoutController, PopoutWindowAlertActionType> actionCallback = null, string conPath = "con")
	{
		SLPopoutController popout = Create("PopoutNoviceGiftPurchaseSuccessConfirmCon", conPath, title, content, isAlert, confirmPopoutType, actionCallback);
		SetIcon(popout.itemImg, "Sprites/PotionImage/" + icon);
		popout.itemNameText.text = name;
		// Numbers are shown with an X before them: goodNum 3 gives "X3".
		popout.num1Text.text = "X" + goodNum;
		popout.num2Text.text = "X" + gemNum;
	}

	/// <summary>
	/// Each button handler goes through Close, so a tap both reports its action and ends the
	/// window.
	/// </summary>
	public void confirmBtnTapped()
	{
		Close(PopoutWindowAlertActionType.OnConfirm);
	}

	public void confirm2BtnTapped()
	{
		Close(PopoutWindowAlertActionType.OnConfirm2);
	}

	public void cancelBtnTapped()
	{
		Close(PopoutWindowAlertActionType.OnCancel);
	}

	private void Close(PopoutWindowAlertActionType action)
	{
		// The callback runs first, while the window is still active and isAlert still true, so it
		// can read the window's fields and isShowingPopout still counts this window; if it throws,
		// the window stays open.
		if (actionCallback != null)
		{
			actionCallback(this, action);
		}
		// Clearing isAlert and deactivating take effect at once, while Destroy only removes the
		// object at the end of the frame.
		isAlert = false;
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	private IEnumerator IECloseMessage()
	{
		// No callback is made when a message times out.
		yield return new WaitForSeconds(messageLastTime);
		Destroy(gameObject);
	}
}
