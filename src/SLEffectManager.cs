/*
 * Plays short visual effects at world positions and holds sprite tables for the interface. Each
 * public play method passes its own prefab field to playEffect. That method borrows an inactive
 * copy from SLGameObjectPool, places and activates it, and starts a coroutine on this manager that
 * deactivates it once effectLastTime has passed. Deactivating instead of destroying is what
 * returns a copy, because GetPoolingObject hands out any copy whose activeSelf is false.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The game's effects and shared sprites. Each playCommonEffect* shows its effect prefab at a
/// position, taken from the object pool (SDGameController registers them there), for
/// effectLastTime seconds. The sprite tables are indexed as their callers do: careers by
/// CharacterAnimType, frames by rarity or star number 1 to 5, hero status by GDE state 0 to 4.
/// </summary>
public class SLEffectManager : PersistentSingleton<SLEffectManager>
{
	/// <summary>
	/// Seconds an effect stays visible. The wait is built when playEffect starts the coroutine, so
	/// a change affects only effects played later; with 1, an effect played at 10.0 s is hidden at
	/// about 11.0 s.
	/// </summary>
	public float effectLastTime = 1f;
	/// <summary>
	/// Each prefab field is both what the pool copies and the key its copies are grouped under, so
	/// two fields holding the same prefab share one set of copies.
	/// </summary>
	public GameObject commonEffectAOEArrow;
	public GameObject commonEffectBless;
	public GameObject commonEffectBlind;
	public GameObject commonEffectBlock;
	public GameObject commonEffectBurn;
	public GameObject commonEffectCriticalAttack;
	public GameObject commonEffectFireArrow;
	public GameObject commonEffectHeal;
	public GameObject commonEffectHide;
	public GameObject commonEffectHurt;
	public GameObject commonEffectLightning;
	public GameObject commonEffectLocalAddMp;
	public GameObject commonEffectLocalBless;
	public GameObject commonEffectLocalBlock;
	public GameObject commonEffectLocalHeal;
	public GameObject commonEffectLocalHide;
	public GameObject commonEffectLocalLightning;
	public GameObject commonEffectLocalShield;
	public GameObject commonEffectLocalTaunt;
	public GameObject commonEffectNormalAttack;
	public GameObject commonEffectPoison;
	public GameObject commonEffectProtect;
	public GameObject commonEffectPurify;
	public GameObject commonEffectRevive;
	public GameObject commonEffectShield;
	public GameObject commonEffectSleep;
	public GameObject commonEffectStorm;

	/// <summary>
	/// The sizes given here are only defaults; arrays set in the Inspector replace them, and an
	/// index past a table's length throws IndexOutOfRangeException.
	/// </summary>
	public Sprite[] careerIconSps = new Sprite[10];
	public Sprite[] careerRareTagSps = new Sprite[4];
	public Sprite[] equipFrameSps = new Sprite[5];
	public Sprite[] forgeTypeBtnBgSps = new Sprite[2];
	public Sprite[] heroDetailFrameSps = new Sprite[5];
	public Sprite[] heroStatusSps = new Sprite[5];
	public Sprite[] rarityBattleFrameSps = new Sprite[5];
	public Sprite[] rarityBigFrameSps = new Sprite[5];
	public Sprite[] rarityFrameSps = new Sprite[5];
	public Sprite[] storeItemBgSps = new Sprite[2];

	/// <summary>
	/// Every play method differs only in the prefab it passes; position is a world position, as
	/// playEffect assigns it to transform.position.
	/// </summary>
	public void playCommonEffectAOEArrow(Vector3 position)
	{
		playEffect(commonEffectAOEArrow, position);
	}

	public void playCommonEffectBless(Vector3 position)
	{
		playEffect(commonEffectBless, position);
	}

	public void playCommonEffectBlind(Vector3 position)
	{
		playEffect(commonEffectBlind, position);
	}

	public void playCommonEffectBlock(Vector3 position)
	{
		playEffect(commonEffectBlock, position);
	}

	public void playCommonEffectBurn(Vector3 position)
	{
		playEffect(commonEffectBurn, position);
	}

	public void playCommonEffectCriticalAttack(Vector3 position)
	{
		playEffect(commonEffectCriticalAttack, position);
	}

	public void playCommonEffectFireArrow(Vector3 position)
	{
		playEffect(commonEffectFireArrow, position);
	}

	public void playCommonEffectHeal(Vector3 position)
	{
		playEffect(commonEffectHeal, position);
	}

	public void playCommonEffectLightning(Vector3 position)
	{
		playEffect(commonEffectLightning, position);
	}

	public void playCommonEffectLocalAddMp(Vector3 position)
	{
		playEffect(commonEffectLocalAddMp, position);
	}

	public void playCommonEffectLocalBless(Vector3 position)
	{
		playEffect(commonEffectLocalBless, position);
	}

	public void playCommonEffectLocalBlock(Vector3 position)
	{
		playEffect(commonEffectLocalBlock, position);
	}

	public void playCommonEffectLocalHeal(Vector3 position)
	{
		playEffect(commonEffectLocalHeal, position);
	}

	public void playCommonEffectLocalHide(Vector3 position)
	{
		playEffect(commonEffectLocalHide, position);
	}

	public void playCommonEffectLocalLightning(Vector3 position)
	{
		playEffect(commonEffectLocalLightning, position);
	}

	public void playCommonEffectLocalShield(Vector3 position)
	{
		playEffect(commonEffectLocalShield, position);
	}

	public void playCommonEffectLocalTaunt(Vector3 position)
	{
		playEffect(commonEffectLocalTaunt, position);
	}

	public void playCommonEffectNormalAttack(Vector3 position)
	{
		playEffect(commonEffectNormalAttack, position);
	}

	public void playCommonEffectPoison(Vector3 position)
	{
		playEffect(commonEffectPoison, position);
	}

	public void playCommonEffectProtect(Vector3 position)
	{
		playEffect(commonEffectProtect, position);
	}

	public void playCommonEffectPurify(Vector3 position)
	{
		playEffect(commonEffectPurify, position);
	}

	public void playCommonEffectRevive(Vector3 position)
	{
		playEffect(commonEffectRevive, position);
	}

	public void playCommonEffectSleep(Vector3 position)
	{
		playEffect(commonEffectSleep, position);
	}

	/// <summary>
	/// When every copy of the prefab is active, the pool makes a new one, so overlapping plays of
	/// one effect each get their own object and the pool grows to the most shown at once. The
	/// position is set before activation so the first visible frame is already in place.
	/// </summary>
	private void playEffect(GameObject prefab, Vector3 position)
	{
		GameObject effect = SLGameObjectPool.Instance.GetPoolingObject(prefab);
		effect.transform.position = position;
		effect.SetActive(true);
		// The coroutine runs on this manager, not on the effect, so deactivating the effect
		// elsewhere does not stop it; deactivating or destroying the manager's object stops it and
		// leaves the effect shown.
		StartCoroutine(IEHideEffect(effect));
	}

	private IEnumerator IEHideEffect(GameObject effect)
	{
		yield return new WaitForSeconds(effectLastTime);
		// The pool goes with its scene.
		if (effect != null)
		{
			effect.SetActive(false);
		}
	}
}
