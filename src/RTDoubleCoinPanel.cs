/*
 * Controls a time-limited double coin offer. The entry button appears at pass level 15 or above,
 * or at any dimension above 0. The store shows either a buy button or a greyed, disabled one with
 * a countdown. Availability comes from the stored start time: once duration seconds have passed
 * since it, buying is enabled again. A purchase stores the current time and rebuilds the panel,
 * and Update counts remainT down and rebuilds the panel when it runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RTDoubleCoinPanel : MonoBehaviour
{
	public Transform doubleCoinBtn;
	public Transform doubleCoinStore;
	public Text cdBtnText;
	public Text cdBtnText2;

	public Text priceText;
	public _2dxFX_GrayScale grayScale;
	public Button buyBtn;

	/// <summary>
	/// Seconds left on the active offer. A value of -1 stops the countdown in Update.
	/// </summary>
	private float remainT = 0;
	/// <summary>
	/// Offer length in seconds: 86400 (one day), or 600 for the ads-only channel.
	/// </summary>
	private int duration = 86400;

	private void Start()
	{
		if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.ADSONLY)
		{
			duration = 600;
		}

		cdBtnText.text = string.Empty;
		// The panel is first built two seconds after Start.
		Invoke("initDoubleCoinPanel", 2f);
	}

	public void initDoubleCoinPanel()
	{
		int maxPassLevel = PersistentSingleton<SDDataManager>.Instance.GetMaxPassLevel();
		int dimension = PersistentSingleton<SDDataManager>.Instance.GetDimension();
		if (maxPassLevel >= 15 || dimension > 0)
		{
			doubleCoinBtn.gameObject.SetActive(true);
		}
		else
		{
			doubleCoinBtn.gameObject.SetActive(false);
		}

		string doubleCoinStartTimeStr = PlayerPrefs.GetString("doubleCoinStartTime", "19700101000000");
		// The stored string uses the same yyyyMMddHHmmss format that buyDoubleCoinSuccess writes.
		// With nothing stored, the fallback lies far enough back that the offer reads as
		// available.
		DateTime doubleCoinStartTime = DateTime.ParseExact(doubleCoinStartTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture);
		DateTime currTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		TimeSpan span = currTime.Subtract(doubleCoinStartTime);

		if (span.TotalSeconds >= duration)
		{
			buyBtn.enabled = true;
			grayScale.enabled = false;
			cdBtnText.text = string.Empty;
			cdBtnText2.text = string.Empty;
			priceText.text = SDGameManager.T("RMBDoubleCoin");
			// Fixed labels for each channel replace the localized price text.
			if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.ADSONLY)
			{
				priceText.text = "观看广告";
			}
			if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.OFFICIAL)
			{
				priceText.text = "1 元";
			}
			if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.GP)
			{
				priceText.text = "USD 0.99";
			}
			remainT = -1;
		}
		else
		{
			buyBtn.enabled = false;
			grayScale.enabled = true;
			cdBtnText.text = string.Empty;
			cdBtnText2.text = string.Empty;
			// E.g. a purchase made 3600 s ago with a one-day duration leaves 82800 s.
			remainT = duration - (float)span.TotalSeconds;
			priceText.text = SDGameManager.T("Purchased");
			if (PersistentSingleton<SDGameManager>.Instance.channelType == SDConstants.ChannelType.ADSONLY)
			{
				priceText.text = "已观看";
			}
		}


	}

	public void buyDoubleCoinSuccess()
	{
		string txt = string.Format(SDGameManager.T("PurchaseSuccess"), 20);
		SLPopoutController.CreatePopoutMessage(txt, 901, null);

		string doubleCoinStartTime = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
		PlayerPrefs.SetString("doubleCoinStartTime", doubleCoinStartTime);
		PlayerPrefs.SetInt("doubleCoinState", 1);

		initDoubleCoinPanel();
	}

	public void doubleCoinBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(doubleCoinStore);
		initDoubleCoinPanel();
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(doubleCoinStore);
	}

	private void Update()
	{
		if (remainT < 0)
		{
			return;
		}

		remainT -= Time.deltaTime;
		// Truncates remainT to whole seconds, so 3725 shows as 01:02:05.
		int hours = (int)remainT / 3600;
		int minutes = (int)remainT % 3600 / 60;
		int seconds = (int)remainT % 60;

		string s = (hours >= 10 ? string.Empty : "0") + hours + ":" + (minutes >= 10 ? string.Empty : "0") + minutes + ":" + (seconds >= 10 ? string.Empty : "0") + seconds;

		cdBtnText.text = s;
		cdBtnText2.text = SDGameManager.T("TimeLeft") + s;

		// The rebuild compares the stored start time again. Once duration has passed, it enables
		// buying and sets remainT to -1.
		if (remainT <= 0)
		{
			initDoubleCoinPanel();
		}
	}
}
