using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle unit's mana and its bar. A unit starts each battle with its full MP; skills spend it
/// and potions and regeneration give it back up to the full value.
/// </summary>
public class SDMpController : MonoBehaviour
{
	public Image mpBarImg;
	public Text mpText;

	private SDBattleUnit battleUnit;
	private Number currentMp;

	private SDBattleUnit unit
	{
		get
		{
			if (battleUnit == null)
			{
				battleUnit = GetComponentInParent<SDBattleUnit>();
			}
			return battleUnit;
		}
	}

	public Number CurrentMp
	{
		get
		{
			if ((object)currentMp == null)
			{
				currentMp = unit.getUnitMP();
			}
			return currentMp;
		}
	}

	void Start()
	{
		refreshMpBar();
	}

	public void consumeMp(int mp)
	{
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_NOT_CONSUME_MP)
		{
			return;
		}
		currentMp = CurrentMp - mp;
		if (currentMp < Number.Zero)
		{
			currentMp = Number.Zero;
		}
		refreshMpBar();
	}

	public void addMp(Number mp)
	{
		currentMp = CurrentMp + mp;
		if (currentMp > unit.getUnitMP())
		{
			currentMp = unit.getUnitMP();
		}
		refreshMpBar();
	}

	void refreshMpBar()
	{
		Number maxMp = unit.getUnitMP();
		mpBarImg.fillAmount = maxMp > Number.Zero ? Number.ModTwoNumber(CurrentMp, maxMp) : 0f;
		mpText.text = CurrentMp + "/" + maxMp;
	}
}
