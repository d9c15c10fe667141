// Stand-in for the aggregation ad SDK the ad demo scenes use (namespaces Ads and AggregationAdsSDK):
// each ad unit is ready once it is loaded or its SDK is set up with it; showing, reporting and
// closing are logged; a custom or native ad has a title, text and an icon the SDK has saved as a
// local file (a blank 1x1 PNG under Application.persistentDataPath). Nothing is shown. Not the SDK
// maker's code.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Ads
{
	public enum TemplateAdPosition { MIDDLE_CENTER }

	public class CustomAdDataInfo
	{
		public string title;
		public string descriptionText;
		public string iconLocalURL;
	}

	public static class CrossPromoteAd
	{
		static bool windowAdLoaded;
		static readonly HashSet<string> loaded = new HashSet<string>();

		public static void InitSDK(string appKey) { Debug.Log("CrossPromoteAd init " + appKey); }

		public static void PreloadCustomWindowAd(string windowBlockId, string listBlockId) { windowAdLoaded = true; }

		public static bool IsWindowAdReady() { return windowAdLoaded; }

		public static void PresentWindowAd() { Debug.Log("CrossPromoteAd window ad shown"); }

		public static void LoadCustomBannerAdData(string blockId) { loaded.Add(blockId); }

		public static bool IsCustomAdReady(string blockId) { return loaded.Contains(blockId); }

		public static CustomAdDataInfo GetCustomAdData(string blockId)
		{
			return new CustomAdDataInfo { title = "Ad " + blockId, descriptionText = "A game to try.", iconLocalURL = Icon(blockId) };
		}

		// The ad's icon, saved where the SDK keeps what it downloads.
		internal static string Icon(string blockId)
		{
			string path = Path.Combine(Application.persistentDataPath, "ads", blockId + ".png");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
			return path;
		}

		public static void ShowCustomAd(string blockId, string templateName, TemplateAdPosition position, Dictionary<string, string> param)
		{
			Debug.Log("CrossPromoteAd custom ad " + blockId + " shown as " + templateName + " at " + position);
		}

		public static void ReportCustomAdShow(string blockId) { Debug.Log("CrossPromoteAd custom ad shown " + blockId); }

		public static void ReportCustomAdClick(string blockId) { Debug.Log("CrossPromoteAd custom ad clicked " + blockId); }

		public static void ReportCustomAdClose(string blockId, bool isTemplate) { Debug.Log("CrossPromoteAd custom ad closed " + blockId); }
	}
}

namespace AggregationAdsSDK
{
	public static class AggregationVideoAd
	{
		static readonly HashSet<string> blocks = new HashSet<string>();

		public static void InitSDK(string appKey, string[] blockIds) { blocks.UnionWith(blockIds); }

		public static bool IsAvailable(string blockId) { return blocks.Contains(blockId); }

		public static void Show(string blockId) { Debug.Log("AggregationVideoAd shown " + blockId); }
	}

	public static class AggregationInterstitialAd
	{
		static readonly HashSet<string> cached = new HashSet<string>();

		public static void InitSDK(string appKey) { Debug.Log("AggregationInterstitialAd init " + appKey); }

		public static void Preload(string blockId) { cached.Add(blockId); }

		public static void ShowCache(string blockId)
		{
			Debug.Log(cached.Remove(blockId) ? "AggregationInterstitialAd shown " + blockId : "AggregationInterstitialAd not loaded " + blockId);
		}
	}

	public class NativeAdDataInfo
	{
		public string title;
		public string descriptionText;
		public string actionLanguageText;
		public string adName;
		public string iconLocalURL;
	}

	public class NativeAdDetailsInfo
	{
		public bool isGame;
	}

	public static class AggregationNativeAd
	{
		static readonly HashSet<string> blocks = new HashSet<string>();
		static readonly Dictionary<string, bool> canClick = new Dictionary<string, bool>();

		public static void InitSDK(string appKey, string[] blockIds) { blocks.UnionWith(blockIds); }

		// null until the SDK is set up with that ad unit.
		public static NativeAdDataInfo GetNativeAdData(string blockId)
		{
			if (!blocks.Contains(blockId)) return null;
			return new NativeAdDataInfo { title = "Ad " + blockId, descriptionText = "A game to try.", actionLanguageText = "", adName = "Native ad", iconLocalURL = Ads.CrossPromoteAd.Icon(blockId) };
		}

		public static void ReportNativeAdShow(string blockId, string[] point, NativeAdDetailsInfo detailsInfo) { Debug.Log("AggregationNativeAd shown " + blockId); }

		public static void ReportNativeAdClick(string blockId)
		{
			Debug.Log(canClick.GetValueOrDefault(blockId) ? "AggregationNativeAd clicked " + blockId : "AggregationNativeAd click ignored " + blockId);
		}

		public static void SetIsCanClick(string blockId, bool isCanClick) { canClick[blockId] = isCanClick; }
	}
}
