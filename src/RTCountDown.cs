/*
 * Runs a cooldown timer for a button. initState compares the current time from SDDataManager with
 * a start time saved in PlayerPrefs under TAG + "RefreshTime", then either enables the button or
 * disables it and sets remainT to the seconds left. Update counts remainT down each frame, shows
 * it as HH:MM:SS and re-enables the button when it reaches zero. saveRefreshTime stores the
 * current time as the new start and restarts the full countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Globalization;

public class RTCountDown : MonoBehaviour
{
	float t = 0;
	/// <summary>
	/// Seconds left in the cooldown; a negative value means the button is ready and makes Update
	/// return at once.
	/// </summary>
	float remainT = 0;
	public Button cdBtn;
	public CanvasGroup cg;
	public Text cdTimeText;
	public int refreshDuration = 20 * 60;
	public string TAG = "upoadData";
	// Use this for initialization
	void Start ()
	{
		
	}
	/***
	 * 进入页面时执行，执行于EnterPanel之前，以初始化数据
	 ***/
	public void initState ()
	{
		// A non-positive duration leaves the button and remainT as they are.
		if (refreshDuration <= 0) {
			return;
		}
		System.DateTime dtNow;
		dtNow = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		string strDateTimeNow = dtNow.ToString ("yyyyMMddHHmmss");
		// With nothing saved, the 1970 default makes the elapsed time exceed any duration, so the
		// button starts enabled; a failed parse sets dStart to DateTime.MinValue and gives the
		// same result.
		string strDateTimeSaved = PlayerPrefs.GetString (TAG + "RefreshTime", "19700101000000");
		//读取保存的签到时间
		System.DateTime dStart = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		if (strDateTimeSaved.Length > 0) {
			System.DateTime.TryParseExact (strDateTimeSaved, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dStart);
		}
		//系保存的签到时间与现在时间的时间间隔秒数
		System.DateTime dEnd = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();
		TimeSpan ts = dEnd.Subtract (dStart);
		if (ts.TotalSeconds >= refreshDuration) {
			refreshBtnState (true);
			remainT = -1;
		} else {
			refreshBtnState (false);
			// Example: a duration of 1200 s with 300 s elapsed leaves remainT at 900.
			int s = refreshDuration - (int)ts.TotalSeconds;
			remainT = s;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		if (remainT < 0) {
			return;
		}
		remainT -= Time.deltaTime;
		// Example: a remainT of 3725.4 gives 1, 2 and 5, shown as "01:02:05".
		int hh = (int)remainT / 3600;
		int mm = ((int)remainT % 3600) / 60;
		int ss = ((int)remainT % 60);
		string strTimer = (hh >= 10 ? "" : "0") + hh + ":" + (mm >= 10 ? "" : "0") + mm + ":" + (ss >= 10 ? "" : "0") + ss;
		cdTimeText.text = strTimer;
		// remainT is not reset here; on the next frame it is below zero, so Update stops.
		if (remainT <= 0) {
			refreshBtnState (true);
		}
	}

	public void refreshBtnState (bool showBtn)
	{
		if (showBtn)
		{
			if(cg!=null){
				cg.alpha = 1;
			}
			cdBtn.enabled = true;
			cdTimeText.text = string.Empty;
		}
		else
		{
			if(cg!=null){
				cg.alpha = 0.5f;
			}
			cdBtn.enabled = false;
			cdTimeText.text = string.Empty;
		}
	}

	public void saveRefreshTime ()
	{

		System.DateTime dtNow;
		dtNow = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime ();

		string strDateTimeNow = dtNow.ToString ("yyyyMMddHHmmss");
		string strDateTimeSaved = PlayerPrefs.GetString (TAG + "RefreshTime", "19700101000000");
		//读取保存的签到时间
		System.DateTime dStart = System.DateTime.ParseExact(strDateTimeSaved, "yyyyMMddHHmmss", System.Globalization.CultureInfo.CurrentCulture);
		System.DateTime dEnd = PersistentSingleton<SDDataManager>.Instance.getMyCurrTime();
		TimeSpan ts = dEnd.Subtract(dStart);
		int cutLeaveS = (int)ts.TotalSeconds % refreshDuration;
		if (cutLeaveS < 0) {
			cutLeaveS = 0;
		}
		int leaveS = refreshDuration - cutLeaveS;
		remainT = leaveS;


		// The saved time becomes the start of the next cooldown that initState measures.
		PlayerPrefs.SetString (TAG + "RefreshTime", strDateTimeNow);
		remainT = refreshDuration;
	}

}
