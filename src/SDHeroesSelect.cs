/*
 * Drives the hero list screen by resetting the shared page controller to page 0, having it fill
 * its slots with either the general hero list or a training roster, and hiding the hero detail
 * box. The empty-roster panel is shown only when the controller then reports zero items. Closing
 * clears the game manager's knight-selection flag before fading this panel out, and the hire
 * shortcut closes this panel before opening the hire panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SDHeroesSelect : MonoBehaviour {

    //上一个界面的控制器
    public SDPageController pageController;

    //class index
	public int index;

    //Current scroll view page index
    public int currentPageIndex;

    // heroe's detail panel
    public SDHeroSelect heroSelectPanel;

    //dispatch panel
    public RTDispatchPanel dispatchPanel;

    //招募面板
    public RTHirePanel hirePanel;

    //Bag Panel
    public RTBagPanel bagPanel;

    //train panel
    public RTTrainPanel trainPanel;

    //star up panel
    public RTStarUpPanel starUpPanel;

    //UI相关
    public ScrollRect scrollRect;
    public Transform heroDetail;

    public Transform emptyKnightPanel;

    // Use this for initialization
    void Start () {
		
	}

    public void heroesInit()
    {
        pageController.pageIndex = 0;
        pageController.ItemsInit(SDConstants.ItemsType.Hero);

        showEmptyHeroDetail();
       
        // itemsCount is written by the fill call above, so this check must stay after it.
        if (pageController.itemsCount == 0) {
            emptyKnightPanel.gameObject.SetActive(true);
        } else {
            emptyKnightPanel.gameObject.SetActive(false);
        }

    }


    //侦探兵页面
    public void trainKnightsInit(List<int> arrs, int trainKnightHashcode)
    {
        pageController.pageIndex = 0;
        // Leaves out the knight with trainKnightHashcode and every hero whose hash code is already
        // in arrs.
        pageController.TrainItemsInit(arrs, trainKnightHashcode);

        showEmptyHeroDetail();

        if (pageController.itemsCount == 0)
        {
            emptyKnightPanel.gameObject.SetActive(true);
        }
        else
        {
            emptyKnightPanel.gameObject.SetActive(false);
        }
    }

    public void resetScollViewPosition()
    {
        // Putting the content back at the origin returns the scroll view to its starting position.
        scrollRect.content.localPosition = Vector3.zero;
    }

    //close this panel
    public void closeBtnTapped()
    {
        PersistentSingleton<SDGameManager>.Instance.isSelectKnight = false;
        PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
    }

    //初赛化默认猎人信息框
    public void showEmptyHeroDetail()
    {
        heroDetail.gameObject.SetActive(false);
    }

    public void gotoHireBtnTapped()
    {
        // Closing first clears the selection flag, then the hire panel is faded in and filled.
        closeBtnTapped();
        hireBtnTapped();
    }

    public void hireBtnTapped()
    {
        PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(hirePanel.transform);
        hirePanel.initHirePanel();
    }
}
