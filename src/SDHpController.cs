using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// A battle unit's hit points and its hp bar. A unit starts each battle at its full HP; hits take
/// HP away and heals give it back up to the full value. A unit whose HP reaches zero is dead: it is
/// marked so and plays its death, which takes it out of the battle.
/// </summary>
public class SDHpController : MonoBehaviour
{
	public Image hpBarImg;
	public Text hpText;
	public Text damageText;
	// The bar and its text, which an enemy shows only while a hero can see enemies' HP.
	public Transform hpStatus;

	// Whether the hit shows as a critical one; the skills set it before they hit.
	public bool isCriDmg;

	private SDBattleUnit battleUnit;
	private Number currentHp;

	private float DAMAGE_TEXT_TIME = 0.7f;
	private float HURT_ANIM_TIME = 0.3f;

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

	public Number MaxHp
	{
		get { return unit.getUnitHP(); }
	}

	public Number CurrentHp
	{
		get
		{
			if ((object)currentHp == null)
			{
				currentHp = MaxHp;
			}
			return currentHp;
		}
	}

	void Start()
	{
		refreshHpBar();
	}

	public void checkIfShowHpStatus()
	{
		hpStatus.gameObject.SetActive(PersistentSingleton<SDGameManager>.Instance.showEnemyState);
	}

	/// <summary>
	/// A hit: the unit may dodge it (DODGE percent of the time), and what lands is cut by its DEF
	/// and then its DmgReduction, each a percent. isShowDamage shows the number over the unit.
	/// </summary>
	public void getDamaged(Number damage, bool isShowDamage = true)
	{
		if (unit.isDead)
		{
			return;
		}
		if (PersistentSingleton<SDGameManager>.Instance.DEBUG_GODLIKE && unit._battleUnitType == SDConstants.CharacterType.Hero)
		{
			damage = Number.Zero;
		}
		bool isDodged = damage > Number.Zero && Random.Range(0, 100) < unit.getUnitDODGE();
		if (isDodged)
		{
			damage = Number.Zero;
		}
		else
		{
			damage = damage * (float)(100 - Mathf.Clamp(unit.getUnitDEF(), 0, 100)) / 100f;
			damage = damage * (float)(100 - Mathf.Clamp(unit.getUnitDmgReduction(), 0, 100)) / 100f;
		}
		loseHp(damage, isShowDamage, isDodged);
	}

	/// <summary>
	/// Damage that no dodge or defence stops, such as what a hit reflects back.
	/// </summary>
	public void getExtraDamaged(Number damage, bool isShowDamage)
	{
		if (unit.isDead)
		{
			return;
		}
		loseHp(damage, isShowDamage, false);
	}

	public void addHp(Number hp)
	{
		currentHp = CurrentHp + hp;
		if (currentHp > MaxHp)
		{
			currentHp = MaxHp;
		}
		refreshHpBar();
		showDamageText("+" + hp, Color.green);
	}

	void loseHp(Number damage, bool isShowDamage, bool isDodged)
	{
		currentHp = CurrentHp - damage;
		if (currentHp < Number.Zero)
		{
			currentHp = Number.Zero;
		}
		refreshHpBar();
		if (isShowDamage)
		{
			showDamageText(isDodged ? SDGameManager.T("Miss") : "-" + damage, isCriDmg ? Color.red : Color.white);
		}
		if (currentHp == Number.Zero)
		{
			// The death coroutine hides a hero's states first, so the dead sign comes after it.
			unit.isDead = true;
			unit.playDieAnimation();
			unit.showDead();
		}
		else if (damage > Number.Zero)
		{
			StartCoroutine(IEPlayHurtAnim());
		}
	}

	IEnumerator IEPlayHurtAnim()
	{
		CharacterModel model = unit.unit_character_model._currentCharacterModel;
		model.changeModelAnim(SDConstants.AnimName_HURT, false);
		yield return new WaitForSeconds(HURT_ANIM_TIME);
		if (!unit.isDead)
		{
			model.changeModelAnim(SDConstants.AnimName_IDLE, true);
		}
	}

	void showDamageText(string text, Color color)
	{
		damageText.text = text;
		damageText.color = color;
		damageText.gameObject.SetActive(true);
		damageText.DOFade(0, DAMAGE_TEXT_TIME);
	}

	void refreshHpBar()
	{
		Number maxHp = MaxHp;
		hpBarImg.fillAmount = maxHp > Number.Zero ? Number.ModTwoNumber(CurrentHp, maxHp) : 0f;
		hpText.text = CurrentHp + "/" + maxHp;
	}
}
