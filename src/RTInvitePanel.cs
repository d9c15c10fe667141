/*
 * Drives the invite panel. It shows the player's own code and the gem reward hints, and switches
 * between the reward list and a code-entry view. It checks a typed inviter code before passing it
 * to saveManager, copies the own code to the clipboard, and shares an invite message through the
 * Android activity. showInputPanel decides which view is visible and which of the two button
 * sprites each tab shows. Android calls go through UnityPlayer.currentActivity, which
 * InitNotificator caches in m_ANObj.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class RTInvitePanel : MonoBehaviour {

	public int inviteNum;
	public int inviteRewardGetNum;

	public RTSingleInvite[] invites;

	public Image inputCodeImg;
	public Image rewardImg;
	public Sprite[] btSprites;

	bool showInputPanel;
	public Transform inputPanel;

	public Text myCodeText;
	public Text inputCodeHint;
	public Text code;

	public string myInviteCode = string.Empty;
	public string inviterCode = string.Empty;

	public RTSaveManager saveManager;

	public int rewardGemNum = 500;

	public Text rewardGemHint;
	public Text inputRewardGemHint;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Entry i requires i+1 invites, so the third entry requires 3.
	/// </summary>
	public void initInvitePanel(){
		rewardGemHint.text = string.Format(SDGameManager.T ("Invite_1"),rewardGemNum);
		inputRewardGemHint.text = string.Format(SDGameManager.T ("Invite_2"),rewardGemNum);
		for (int i = 0; i < invites.Length; i++) {
			RTSingleInvite invite = invites[i];
			invite.reqNum = i+1;
			invite.initInvite();
		}
		myCodeText.text = SDGameManager.T("Invite_11") + myInviteCode;
	}

	/// <summary>
	/// btSprites needs at least two sprites; the two tab images swap sprites 0 and 1 depending on
	/// the view.
	/// </summary>
	public void refreshInputPanelState(){
		if (showInputPanel) {
			inputPanel.gameObject.SetActive(true);
			inputCodeHint.text = string.Empty;
			rewardImg.sprite = btSprites[0];
			inputCodeImg.sprite = btSprites[1];
		} else {
			inputPanel.gameObject.SetActive(false);
			rewardImg.sprite = btSprites[1];
			inputCodeImg.sprite = btSprites[0];
		}
	}

	public void rewardBtnTapped(){
		showInputPanel = false;
		refreshInputPanelState ();
	}

	public void inputBtnTapped(){
		showInputPanel = true;
		refreshInputPanelState ();
	}

	/// <summary>
	/// Checks run in this order. First, best level must be at least 20, otherwise a popup appears.
	/// Next, the code must be exactly 12 characters and differ from the player's own code, so an
	/// 11-character entry shows Invite_3. Last, no inviter may already be stored.
	/// </summary>
	public void inputCode(){
		string inputCode = code.text;
		if (PersistentSingleton<SDDataManager>.Instance.GetNewBestLevel() < 20) {
			string msg = string.Format(SDGameManager.T ("PassLevelMsg"),20);
			SLPopoutController.CreatePopoutMessage(msg,901);
			return;
		}
		if (inputCode == null || inputCode.Length != 12 || inputCode == myInviteCode) {
			inputCodeHint.text = SDGameManager.T ("Invite_3");
			return;
		}
		// A stored 12-character inviterCode counts as an inviter already bound.
		if (inviterCode != null && inviterCode.Length == 12) {
			inputCodeHint.text = SDGameManager.T ("Invite_4");
			return;
		}
		saveManager.inputInviterCode (inputCode);


	}

	public void copyBtnTapped(){
		GUIUtility.systemCopyBuffer = myInviteCode;
		string msg = SDGameManager.T ("Invite_5");
		SLPopoutController.CreatePopoutMessage(msg,901);
	}

	public void closeBtnTapped(){
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	//invite now
	public void inviteNowBtnTapped(){
		string linkUrl = "https://play.google.com/store/apps/details?id=com.example.herogame";
		// The localized template with the store link appended is the format string; myInviteCode
		// is argument 0 and rewardGemNum is argument 1.
		string msg = string.Format(SDGameManager.T("Invite_6") + linkUrl,myInviteCode,rewardGemNum);
		checkPermission();
		string shareTitle = SDGameManager.T("Share");
		if (InitNotificator())
		{			
			// Calls ShareApp on the cached activity with the message, the title and an empty third
			// argument.
			m_ANObj.Call("ShareApp", msg, shareTitle, "");
		}
	}

	/// <summary>
	/// Both Chinese variants pass "cn" to the activity's Java checkPermission; every other language
	/// passes "en".
	/// </summary>
	public void checkPermission(){
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		if (LocalizationManager.CurrentLanguage == "Chinese (Simplified)"
			|| LocalizationManager.CurrentLanguage == "Chinese (Traditional)") {
			jo.Call ("checkPermission","cn");
		} else {
			jo.Call ("checkPermission","en");
		}
	}

	AndroidJavaObject m_ANObj = null;

	/// <summary>
	/// Looks up the activity only while m_ANObj is null and reuses it after that. It returns false
	/// if the JNI lookup throws or yields null, in which case sharing is skipped.
	/// </summary>
	bool InitNotificator ()
	{
		if (m_ANObj == null)
		{
			try
			{
				Debug.Log ("Robin Init AndroidNotificator......");
				AndroidJavaClass player =  new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				m_ANObj =  player.GetStatic<AndroidJavaObject>("currentActivity");
			}
			catch
			{
				Debug.Log("Robin Init AndroidNotificator Fail");
				return false;
			}
		}

		if (m_ANObj == null)
		{
			Debug.Log("Robin Init AndroidNotificator Not Found");
			return false;
		}
		return true;
	}

}
