/*
 * Lists the player's active targets. initTargetPanel destroys every child under targetParent and
 * builds one RTSingleTarget from the prefab for each record returned by getTargets. It also
 * updates the count label and shows a hint when there are none. closeBtnTapped fades the panel out
 * and then refreshes the red dot, the congress panel and the home scene guide state, the last two
 * only when they are assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 周目面板管理器
/// </summary>
public class RTTargetPanel : MonoBehaviour {

    public Text targetNumText;
    public Transform singleTargetPrefab;
    public Transform targetParent;
    public RTCongressPanel congressPanel;
    public ScrollRect scrollRect;
    public RTBasicRedDotController redDotController;
    public SDHomeScene homeScene;

    public Text emptyHintText;


    // Use this for initialization
    void Start () {
	
	}

	/// <summary>
	/// 初始化面板
	/// </summary>
	public void initTargetPanel()
	{
        // Destroy takes effect at the end of the frame, so the old children are still present
        // while the new ones are added under the same parent.
        foreach(Transform item in targetParent)
        {
            Destroy(item.gameObject);
        }
		List<GameDataEditor.GDETargetData> targetList = PersistentSingleton<SDDataManager>.Instance.getTargets();
		// The "/6" in this label is fixed text, and refreshTargetNum writes the same format.
		targetNumText.text = "正在执行任务数量:"+targetList.Count+"/6";
        for(int i=0;i<targetList.Count;i++)
        {
            GameDataEditor.GDETargetData target = targetList[i];
            Transform newTarget = Instantiate<Transform>(singleTargetPrefab);
            // Setting parent keeps the world transform, so the local position and scale are reset
            // right after.
            newTarget.parent = targetParent;
            newTarget.localPosition = Vector3.zero;
            newTarget.localScale = Vector3.one;
            RTSingleTarget rsTarget = newTarget.GetComponent<RTSingleTarget>();
            rsTarget.id = target.id;
            rsTarget.targetId = target.targetID;
            rsTarget.npcId = target.NPCID;
            rsTarget.initTarget();
        }
		// The hint is shown only when there are zero targets.
		if(targetList.Count == 0)
		{
			emptyHintText.gameObject.SetActive(true);
		}
		else
		{
			emptyHintText.gameObject.SetActive(false);
		}
	}

	/// <summary>
    /// 重置滚动面板位置
    /// </summary>
    public void resetScollViewPosition()
    {
        scrollRect.content.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Updates only the count label and does not rebuild the list.
    /// </summary>
    public void refreshTargetNum()
    {
        List<GameDataEditor.GDETargetData> targetList = PersistentSingleton<SDDataManager>.Instance.getTargets();
		targetNumText.text = "正在执行任务数量:"+targetList.Count+"/6";
    }

	/// <summary>
	/// 关闭按扭
	/// </summary>
	public void closeBtnTapped()
	{
        redDotController.CheckRedDot();
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(this.transform);
        // The congress panel and home scene are optional, and the panel closes the same way
        // without them.
        if(congressPanel != null)
        {
            congressPanel.initCongressPanel();
        }
        if(homeScene != null)
        {
            homeScene.checkGuideActiveSignState();
        }
	}
}
