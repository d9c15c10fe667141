/*
 * Shows a material exchange list for one of four material types, along with a 1x/10x ratio label
 * and wood, stone and copper counts that Update refreshes about once a second. Choosing a type
 * rereads the material CSV and fills the item slots in row order. Toggling the ratio rebuilds the
 * list through initDispatchExchange.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RTDispatchExchange : MonoBehaviour
{
	public RTSingleExchangeItem[] exchangeItems;
	public int ratio;
	public Text ratioText;
	public Text woodNumText;
	public Text stoneNumText;
	public Text copperNumText;
	/// <summary>
	/// Countdown to the next count refresh. It starts at 0, so the first Update refreshes at once.
	/// </summary>
	private float t;
	public Transform[] exchangeBtns;

	public int currentTypeIndex;
	public Image[] typeBtnImages;
	public Button[] typeBtns;

	private void Start()
	{

	}

	public void initDispatchExchange()
	{
		ratioText.text = "X" + ratio;
		initMaterialByType(currentTypeIndex);
	}

	public void materialTypeSelectBtnTapped(int index)
	{
		// Tapping the type that is already selected does nothing, and setTypeBtnActived also
		// disables that button.
		if(currentTypeIndex != index)
		{
			initMaterialByType(index);
		}
	}

	public void initMaterialByType(int index)
	{
		currentTypeIndex = index;
		setTypeBtnActived(index);
		List<Dictionary<string, string>> confData = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("material");
		// Counts the matching rows, so each match goes into the next exchangeItems slot. This
		// method does not touch slots after the last match.
		int forIndex = 0;

		for (int i = 0; i < confData.Count; ++i)
		{
			Dictionary<string, string> dataItem = confData[i];

			if(dataItem["materialType"] == getMaterialTypeByIndex(index))
			{
				exchangeItems[forIndex++].initExchangeItem(PersistentSingleton<SDDataManager>.Instance.getInteger(dataItem["id"]));
			}
		}
	}

	public void setTypeBtnActived(int index)
	{
		for (int i = 0; i < typeBtnImages.Length; ++i)
		{
			if(i == index)
			{
				typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[1];
				typeBtns[i].enabled = false;
			}
			else
			{
				typeBtnImages[i].sprite = PersistentSingleton<SLEffectManager>.Instance.forgeTypeBtnBgSps[0];
				typeBtns[i].enabled = true;
			}
		}
	}

	/// <summary>
	/// Maps button index 0–3 to the materialType value used in the CSV. Any other index yields an
	/// empty string.
	/// </summary>
	public string getMaterialTypeByIndex(int index)
	{
		string materialType = string.Empty;

		if (index == 0)
		{
			materialType = "wood";
		}
		else if (index == 1)
		{
			materialType = "steel";
		}
		else if (index == 2)
		{
			materialType = "stone";
		}
		else if (index == 3)
		{
			materialType = "magicFragment";
		}

		return materialType;
	}

	public void refreshMaterialNum()
	{
		woodNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getWoodNum());
		stoneNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getStoneNum());
		copperNumText.text = string.Empty + new Number(PersistentSingleton<SDDataManager>.Instance.getCopperNum());
	}

	private void Update()
	{
		t -= Time.deltaTime;
		if (t <= 0)
		{
			t = 1.0f;
			refreshMaterialNum();
			return;
		}
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

	public void ratioBtnTapped()
	{
		// Toggles between 1 and 10. Any other value stays as it is, and the list is rebuilt either
		// way.
		if(ratio == 1)
		{
			ratio = 10;
		}
		else if(ratio == 10)
		{
			ratio = 1;
		}

		initDispatchExchange();
	}
}
