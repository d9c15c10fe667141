using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The battle's own buttons: the battle speed, kept in the settings (x1, x2, and x3 for a player
/// who has it), and auto battle.
/// </summary>
public class SDGameUIController : MonoBehaviour
{
	public Text speedText;
	public Transform autoBattleOnSign;

	void Start()
	{
		refreshSpeedBtn();
		refreshAutoBattleBtn();
	}

	public void speedBtnTapped()
	{
		PersistentSingleton<SDDataManager>.Instance.settingData.battleSpeed = getBattleSpeed() % getMaxBattleSpeed() + 1;
		refreshSpeedBtn();
	}

	/// <summary>
	/// The game runs at the chosen speed; 0, the first value, is x1.
	/// </summary>
	public void refreshSpeedBtn()
	{
		int speed = getBattleSpeed();
		Time.timeScale = speed;
		speedText.text = "x" + speed;
	}

	int getBattleSpeed()
	{
		return Mathf.Clamp(PersistentSingleton<SDDataManager>.Instance.settingData.battleSpeed, 1, getMaxBattleSpeed());
	}

	int getMaxBattleSpeed()
	{
		return PersistentSingleton<SDDataManager>.Instance.settingData.isSpeed3ModeEnabled ? 3 : 2;
	}

	/// <summary>
	/// Auto battle chooses the heroes' skills and targets; the hint about it is then seen.
	/// </summary>
	public void autoBattleBtnTapped()
	{
		PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle = !PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle;
		PlayerPrefs.SetInt("autoBattleHint", 1);
		SDGameController.Instance.autoBattleHint.gameObject.SetActive(false);
		refreshAutoBattleBtn();
	}

	void refreshAutoBattleBtn()
	{
		autoBattleOnSign.gameObject.SetActive(PersistentSingleton<SDDataManager>.Instance.settingData.isAutoBattle);
	}
}
