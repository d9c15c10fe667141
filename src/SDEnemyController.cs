using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle enemy's stats and what it drops. dropItemStr is the enemy table's dropItems cell:
/// materials as "id:num|id:num", the way forgeMaterial lists them; empty drops nothing.
/// </summary>
public class SDEnemyController : SDBasicProperty
{
	public SDEnemy _enemy;
	public string dropItemStr = string.Empty;
	public Image dropItemImg;

	public void InitEnemyBasicProperties()
	{
		initData(_enemy.LEVEL, _enemy.HP, _enemy.STR, _enemy.DEF, _enemy.SPEED, _enemy.CRI, _enemy.CRIDmg, _enemy.DODGE,
			_enemy.DmgReduction, _enemy.DmgReflection, _enemy.GoldRate, _enemy.MGDamage, _enemy.MGRate, _enemy.MP,
			_enemy.HPRegenPerTurn, _enemy.ID, _enemy.Name);
	}

	/// <summary>
	/// A normal enemy drops one of its materials, chosen at random.
	/// </summary>
	public void showDropItem()
	{
		string[] drops = getDrops();
		if (drops.Length > 0)
		{
			dropItem(drops[Random.Range(0, drops.Length)]);
		}
	}

	/// <summary>
	/// A boss drops all of them.
	/// </summary>
	public void showDropItems()
	{
		foreach (string drop in getDrops())
		{
			dropItem(drop);
		}
	}

	string[] getDrops()
	{
		return (dropItemStr ?? string.Empty).Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
	}

	void dropItem(string drop)
	{
		string[] idAndNum = drop.Split(':');
		int id = PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[0]);
		int num = idAndNum.Length > 1 ? PersistentSingleton<SDDataManager>.Instance.getInteger(idAndNum[1]) : 1;
		if (id == 0 || num <= 0)
		{
			return;
		}
		PersistentSingleton<SDDataManager>.Instance.addMaterial(id, num);
		Debug.Log(name + " drops material " + id + " x" + num);
		dropItemImg.sprite = Resources.Load<Sprite>("Sprites/Material_assets/material" + id);
		dropItemImg.gameObject.SetActive(true);
	}
}
