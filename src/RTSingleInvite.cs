/*
 * Shows one invite milestone that needs reqNum invites, reading counts and the gem reward from the
 * parent RTInvitePanel. initInvite picks one of three states: not reached, reached but unclaimed,
 * or claimed. Only the unclaimed state enables the button. A claim needs reqNum to be 1 or the
 * previous milestone to be claimed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RTSingleInvite : MonoBehaviour {
	public RTInvitePanel invitePanel;

	public int reqNum;

	public Text gemText;
	public Text inviteText;
	public Text GetText;
	public Button rewardBtn;
	public Image btnImg;
	public Sprite[] btnBgSps;

	public bool isRewardGot;

	void Start () {
	}

	public void initInvite(){
		gemText.text = string.Empty+"X"+ invitePanel.rewardGemNum;

		int nameNum = invitePanel.inviteNum;
		int rewardGetNum = invitePanel.inviteRewardGetNum;

		inviteText.text = SDGameManager.T ("Invite_8")+" <color=#68C26CFF>"+ nameNum+"/"+reqNum+"</color>";

		isRewardGot = false;
		// With inviteNum 3 and inviteRewardGetNum 2, a reqNum 3 slot is claimable, while a reqNum
		// 2 slot counts as claimed.
		if (nameNum >= reqNum) {
			if (rewardGetNum >= reqNum) {
				GetText.text = SDGameManager.T ("Invite_9");
				rewardBtn.enabled = false;
				btnImg.sprite = btnBgSps [1];

				isRewardGot = true;
			} else {
				GetText.text = SDGameManager.T ("GotRewards");
				rewardBtn.enabled = true;
				btnImg.sprite = btnBgSps [0];
			}

		} else {
			GetText.text = SDGameManager.T ("GotRewards");
			rewardBtn.enabled = false;
			btnImg.sprite = btnBgSps [1];
		}
	}

	public void getRewardBtnTapped(){
		// Index reqNum - 2 is the previous milestone, with reqNum 1 at index 0; the reqNum == 1
		// test short-circuits before index -1 is read.
		if (reqNum == 1 || invitePanel.invites [reqNum - 2].isRewardGot) {
			invitePanel.saveManager.addInviteNum ();
		} else {
			string message = SDGameManager.T ("Invite_10");
			SLPopoutController.CreatePopoutAlert (string.Empty, message, 901, true, SLPopoutController.PopoutWindowAlertType.ConfrimMessage, null, string.Empty);
		}

	}
}
