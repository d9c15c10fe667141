/*
 * Walks three novice gifts in order, unlocked at pass levels 15, 30 and 50, each tracked by a
 * Showed and a Finish key in PlayerPrefs. A gift that unlocks now, or is still within one day of
 * its recorded start, shows the dot and returns, so later gifts are checked only when earlier ones
 * are not pending.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RTRedDotNoviceGift : RTBasicRedDotController {

    public override void CheckRedDot()
    {
		Debug.Log("Robin CheckRedDot:NewbiePackage");
		hideRedDot();

		int totalPassCount = SDDataManager.Instance.GetMaxPassLevel();
		// 首先是新手礼包一，判断过了十五关
		int Gift1Showed = PlayerPrefs.GetInt("NoviceGift1Showed", 0);
		int Gift1Finish = PlayerPrefs.GetInt("NoviceGift1Finish", 0);
		// A gift that hasn't unlocked yet falls through; with fewer than 15 passes the higher
		// thresholds can't unlock either.
		if(Gift1Showed == 0){
			int Gift1StartPassNum = 15;
			if(totalPassCount >= Gift1StartPassNum){
				// 修改为已经显示过，并且保存开始显示的时间
				PlayerPrefs.SetInt("NoviceGift1Showed", 1);
				// The start time keeps hours to seconds, so the one-day window is measured from
				// the exact unlock moment.
				string currTimeStr = SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString("NoviceGift1StartTTime", currTimeStr);
				showRedDot();
				return;
			}
		}else if(Gift1Finish==0){
			DateTime currTime = SDDataManager.Instance.getMyCurrTime();
			DateTime startTime = SDDataManager.Instance.getMyCurrTime();
			string startTimeStr = PlayerPrefs.GetString("NoviceGift1StartTTime", "19700101000000");
			DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startTime);
			TimeSpan ts = currTime.Subtract(startTime);
			// ts.Days counts whole days: a gift started at 10:00 and checked the next day at 09:00
			// gives 0 and keeps the dot, while at 10:00 it gives 1.
			int days = ts.Days;
			// Marking a gift finished does not end the walk, so the next gift can show in the same
			// call.
			if(days >= 1){
				// 一天之后不允许购买
				PlayerPrefs.SetInt("NoviceGift1Finish", 1);
			}else{
				showRedDot();
				return;
			}
		}
		// 判断礼包二 一天判断
		int Gift2Showed = PlayerPrefs.GetInt("NoviceGift2Showed", 0);
		int Gift2Finish = PlayerPrefs.GetInt("NoviceGift2Finish", 0);
		// Gift 2 repeats the same flow with a threshold of 30 passes.
		if(Gift2Showed == 0){
			int Gift2StartPassNum = 30;
			if(totalPassCount >= Gift2StartPassNum){
				// 修改为已经显示过，并且保存开始显示的时间
				PlayerPrefs.SetInt("NoviceGift2Showed", 1);
				string currTimeStr = SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString("NoviceGift2StartTTime", currTimeStr);
				showRedDot();
				return;
			}
		}else if(Gift2Finish==0){
			DateTime currTime = SDDataManager.Instance.getMyCurrTime();
			DateTime startTime = SDDataManager.Instance.getMyCurrTime();
			string startTimeStr = PlayerPrefs.GetString("NoviceGift2StartTTime", "19700101000000");
			DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startTime);
			TimeSpan ts = currTime.Subtract(startTime);
			int days = ts.Days;
			if(days >= 1){
				// 一天之后不允许购买
				PlayerPrefs.SetInt("NoviceGift2Finish", 1);
			}else{
				showRedDot();
				return;
			}
		}
		// 判断礼包三 七天基金
		int Gift3Showed = PlayerPrefs.GetInt("NoviceGift3Showed", 0);
		int Gift3Finish = PlayerPrefs.GetInt("NoviceGift3Finish", 0);
		if(Gift3Showed == 0){
			int Gift3StartPassNum = 50;
			if(totalPassCount >= Gift3StartPassNum){
				// 修改为已经显示过，并且保存开始显示的时间
				PlayerPrefs.SetInt("NoviceGift3Showed", 1);
				string currTimeStr = SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMddHHmmss");
				PlayerPrefs.SetString("NoviceGift3StartTTime", currTimeStr);
				showRedDot();
				return;
			}
		}else if(Gift3Finish==0){
			DateTime currTime = SDDataManager.Instance.getMyCurrTime();
			DateTime startTime = SDDataManager.Instance.getMyCurrTime();
			string startTimeStr = PlayerPrefs.GetString("NoviceGift3StartTTime", "19700101000000");
			DateTime.TryParseExact(startTimeStr, "yyyyMMddHHmmss", CultureInfo.CurrentCulture, DateTimeStyles.None, out startTime);
			TimeSpan ts = currTime.Subtract(startTime);
			int days = ts.Days;
			if(days >= 1){
				// 一天之后不允许购买
				PlayerPrefs.SetInt("NoviceGift3Finish", 1);
			}else{
				showRedDot();
				return;
			}
		}
	}
}
