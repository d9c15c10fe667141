/*
 * Decides the sign-in dot by comparing whole days since a stored first sign-in day with the stored
 * sign-in count, and resets both keys when the streak breaks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class RTRedDotSignUp : RTBasicRedDotController {

    public override void CheckRedDot()
    {
		Debug.Log("Robin CheckRedDot:SignUp");
		hideRedDot();
		string firstDaySignUpTimeStr = PlayerPrefs.GetString("firstDaySignUpTime", "19700101");
		DateTime firstDaySignUpTime = SDDataManager.Instance.getMyCurrTime();
		DateTime.TryParseExact(firstDaySignUpTimeStr, "yyyyMMdd", CultureInfo.CurrentCulture, DateTimeStyles.None, out firstDaySignUpTime);
		int signUpTimes = PlayerPrefs.GetInt("signUpTimes", 0);
		DateTime currTime = SDDataManager.Instance.getMyCurrTime();
		// days counts whole days only: with signUpTimes 2, days 2 shows the dot, days 1 leaves it
		// hidden, and days 4 takes the new-day branch and resets the count to 0.
		TimeSpan ts = currTime.Subtract(firstDaySignUpTime);
		int days = ts.Days;
		if(signUpTimes == 0 || days == signUpTimes){// 如果今天签到过，并且没有领取
			showRedDot();
			if(signUpTimes == 0){
				PlayerPrefs.SetString("firstDaySignUpTime", SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMdd"));
			}
			// 已经超过七天了或者是切换了设备
			if(days >=7 || days<0){
				PlayerPrefs.SetString("firstDaySignUpTime", SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMdd"));
				PlayerPrefs.SetInt("signUpTimes", 0);
			}
		}else if(days>signUpTimes){// 如果是新的一天。
			showRedDot();
			// 进入这个情况时改变存储的首次时间
			PlayerPrefs.SetString("firstDaySignUpTime", SDDataManager.Instance.getMyCurrTime().ToString("yyyyMMdd"));
			PlayerPrefs.SetInt("signUpTimes", 0);
		}
		
	}
}
