/*
 * Builds a banner by hand from cross-promotion ad data and reports its show, click and close
 * events to CrossPromoteAd. Start asks for the banner data only while the static load flag is
 * clear. displayBannerAd checks readiness, then copies the title, description and a locally stored
 * icon into the UI. isShowing ties the calls together, since adClick and goBack report only while
 * an ad is up.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Ads;

public class CustomAd : MonoBehaviour
{
    public Canvas adCanvas;

    public Text titleText;
    public Text desText;
    public Image iconImage;

    public bool isShowing = false;
    /// <summary>
    /// This flag is static, so it outlives reloads of the scene and stops Start from requesting the
    /// banner data twice. goBack clears it so the next visit loads again.
    /// </summary>
    public static bool isLoadBannerAd = false;

    private String bannerBlockid = "YOUR_BANNER_BLOCK_ID";
    private Texture2D iconTexture;
    private Sprite iconSprite;
   

 

    public void goBack() {
        Debug.Log("CustomAd goBack");
        if (this.isShowing)
        {
            CrossPromoteAd.ReportCustomAdClose(bannerBlockid,false);
        }
        button_behavior.goBackScene();
        isLoadBannerAd = false;
    }

    public void displayBannerAd() 
    {
		// Reports the previous ad closed and blanks its fields, so old text or an old icon doesn't
		// remain beside new data.
		if (this.isShowing)
        {
            Debug.Log("dismiss last ad.");
            CrossPromoteAd.ReportCustomAdClose(bannerBlockid, false);

            titleText.text = String.Empty;
            desText.text = String.Empty;
            iconImage.sprite = null;
        }

        bool isReady = CrossPromoteAd.IsCustomAdReady(bannerBlockid);
		if (isReady) 
		{
                Debug.Log("bannber广告已经准备就绪!");
                Debug.Log("start display...");
            this.isShowing = true;

            CustomAdDataInfo adData = CrossPromoteAd.GetCustomAdData(bannerBlockid);
            titleText.text = adData.title;
            desText.text = adData.descriptionText;

            // An empty icon path skips both the icon and the show report, yet isShowing stays
            // true, so clicks and the close are still reported.
            if (adData.iconLocalURL.Length > 0) 
            {
                byte[] iconData = System.IO.File.ReadAllBytes(adData.iconLocalURL);

                if (iconData.Length > 0) 
                {
                    // The 80 by 80 size is only a starting size, because LoadImage resizes the
                    // texture to the decoded image and the sprite rect reads the resulting size.
                    if (iconSprite != null) Destroy(iconSprite);
                    if (iconTexture != null) Destroy(iconTexture);
                    Texture2D tempTexture = new Texture2D(80, 80);
                    tempTexture.LoadImage(iconData);
                    Sprite tempSprite = Sprite.Create(tempTexture, new Rect(0, 0, tempTexture.width, tempTexture.height), new Vector2(0.5f, 0.5f));
                    iconImage.sprite = tempSprite;
                    iconTexture = tempTexture;
                    iconSprite = tempSprite;

                    CrossPromoteAd.ReportCustomAdShow(bannerBlockid);
                }
            }
		}
		else 
		{
                Debug.Log("bannber广告没有准备就绪！请稍后重试......");
            this.isShowing = false;
		}
	}

    public void adClick() {
        Debug.Log("bannber adClick");
        if (this.isShowing)
        {
            CrossPromoteAd.ReportCustomAdClick(bannerBlockid);
        }
    }


    // Use this for initialization
    void Start()
    {
        Debug.Log("CustomAd Start");
        if (!CustomAd.isLoadBannerAd)
        {
            CrossPromoteAd.LoadCustomBannerAdData(bannerBlockid);
            CustomAd.isLoadBannerAd = true;
        }
		
    }

	// Update is called once per frame
	void Update()
	{
		
	}

	
}
