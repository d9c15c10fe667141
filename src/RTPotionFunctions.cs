/*
 * Maps each potion effect to a battle-effect component on the same GameObject and starts it. Every
 * public method follows one pattern: look up the component of the needed type with GetComponent,
 * add it with AddComponent when it is absent so an existing instance is reused rather than a new
 * one added on each call, then call its PotionStartSkill. The acting unit, usually a target unit,
 * and the effect's parameters are passed on. The methods differ in which component they drive and
 * in how param1 and param2 are passed: as Number, converted with ConvertNumberToInt, or combined
 * with the target's stats.
 */
using UnityEngine;

public class RTPotionFunctions : MonoBehaviour {

	/// <summary>
	/// Holds no state; all the work happens in the per-effect methods.
	/// </summary>
	public RTPotionFunctions()
    {

	}
	/// <summary>
	/// Heals by passing param1 to RTHeal unchanged; hpRegenPercentage drives the same component
	/// with an amount derived from max HP.
	/// </summary>
	public void addHp(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1){
		RTHeal rt_HealPotion = this.gameObject.GetComponent<RTHeal>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTHeal>();
		}

		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1);
	}

	public void addMp(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1){        
		RTAddHpMp rt_HealPotion  = new RTAddHpMp();
		rt_HealPotion = this.gameObject.GetComponent<RTAddHpMp>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTAddHpMp>();
		}
		// Reuses the combined HP and MP component. Number.Zero fills the slot that addHpAndMp
		// fills with param1, and param1 here takes the second slot.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, Number.Zero, param1);

	}

	public void hpRegenPerTurn(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTHpRegen rt_HealPotion = this.gameObject.GetComponent<RTHpRegen>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTHpRegen>();
		}

		// param2 is converted with ConvertNumberToInt before being passed, while param1 stays a
		// Number.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2.ConvertNumberToInt(param2));
	}

	public void mpRegenPerTurn(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTMpRegen rt_HealPotion  = new RTMpRegen();
		rt_HealPotion = this.gameObject.GetComponent<RTMpRegen>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTMpRegen>();
		}      
		// Unlike hpRegenPerTurn, both parameters are converted, so the amount reaches RTMpRegen in
		// converted form rather than as a Number.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1.ConvertNumberToInt(param1),param2.ConvertNumberToInt( param2));
	}

	public void addHpAndMp(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTAddHpMp rt_HealPotion  = new RTAddHpMp();
		rt_HealPotion = this.gameObject.GetComponent<RTAddHpMp>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTAddHpMp>();
		}
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1, param2);

	}

	public void revive(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTRevive rt_HealPotion  = new RTRevive();
		rt_HealPotion = this.gameObject.GetComponent<RTRevive>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTRevive>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1,  param2);

	}
	public void poison(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTPoison rt_HealPotion  = new RTPoison();
		rt_HealPotion = this.gameObject.GetComponent<RTPoison>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTPoison>();
		}        
		// A fixed Number built from the string "1" is inserted ahead of param1, so the caller's
		// parameters move to the second and third slots; param2 is converted.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit,new Number("1"),  param1, param2.ConvertNumberToInt(param2));

	}
	public void damage(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1){
		RTBoom rt_HealPotion  = new RTBoom();
		rt_HealPotion = this.gameObject.GetComponent<RTBoom>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTBoom>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit,  param1);

	}

	/// <summary>
	/// Takes no target unit: the acting unit and param1 are all RTStorm receives, as with
	/// poisonAll, killSelfPoisonAll and DamageSelfAndRandomEnemy.
	/// </summary>
	public void damageAll(SDBattleUnit currentActionUnit,Number param1){
		RTStorm rt_HealPotion  = new RTStorm();
		rt_HealPotion = this.gameObject.GetComponent<RTStorm>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTStorm>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit  , param1);
	}
	public void poisonAll(SDBattleUnit currentActionUnit, Number param1,Number param2){
		RTPoisonAll rt_HealPotion  = new RTPoisonAll();
		rt_HealPotion = this.gameObject.GetComponent<RTPoisonAll>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTPoisonAll>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit  , param1, param2.ConvertNumberToInt( param2));

	}

	public void addStr(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTAddStr rt_HealPotion  = new RTAddStr();
		rt_HealPotion = this.gameObject.GetComponent<RTAddStr>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTAddStr>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1,  param2.ConvertNumberToInt(param2));

	}

	public void addDef(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTAddDef rt_HealPotion  = new RTAddDef();
		rt_HealPotion = this.gameObject.GetComponent<RTAddDef>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTAddDef>();
		}        
		// Passes the target's current DEF from getUnitDEF plus param1's converted value, so
		// RTAddDef receives the sum rather than the bonus alone; for example, DEF 40 with param1
		// 15 passes 55.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, potionTargetUnit.getUnitDEF()+ param1.ConvertNumberToInt(param1),  param2.ConvertNumberToInt(param2));
	}
	public void blind(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTBlind rt_HealPotion  = new RTBlind();
		rt_HealPotion = this.gameObject.GetComponent<RTBlind>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTBlind>();
		}        
		// Both parameters are converted before they reach RTBlind.
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param1.ConvertNumberToInt(param1),  param2.ConvertNumberToInt(param2));

	}
	public void killSelfPoisonAll(SDBattleUnit currentActionUnit, Number param1,Number param2){
		RTKillSelfPoisonAll rt_HealPotion  = new RTKillSelfPoisonAll();
		rt_HealPotion = this.gameObject.GetComponent<RTKillSelfPoisonAll>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTKillSelfPoisonAll>();
		}        
		rt_HealPotion.PotionStartSkill(currentActionUnit  , param1, param2.ConvertNumberToInt(param2));

	}
	public void DamageSelfAndRandomEnemy(SDBattleUnit currentActionUnit, Number param1,Number param2){
		RTDamageSelfAndRandomEnemy rt_HealPotion  = new RTDamageSelfAndRandomEnemy();
		rt_HealPotion = this.gameObject.GetComponent<RTDamageSelfAndRandomEnemy>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTDamageSelfAndRandomEnemy>();
		}        
		// param2 is passed on as a Number here, whereas poisonAll and killSelfPoisonAll convert
		// their param2.
		rt_HealPotion.PotionStartSkill(currentActionUnit  , param1, param2);

	}
	public void hpRegenPercentage(SDBattleUnit currentActionUnit,SDBattleUnit potionTargetUnit,Number param1,Number param2){
		RTHeal rt_HealPotion  = new RTHeal();
		rt_HealPotion = this.gameObject.GetComponent<RTHeal>();
		if (rt_HealPotion == null){
			rt_HealPotion= this.gameObject.AddComponent<RTHeal>();
		}
		// param1 is treated as a percentage of the target's MaxHp: it is converted, multiplied by
		// MaxHp and divided by 100f. For example, MaxHp 2000 and param1 25 give 2000*25/100 = 500,
		// which RTHeal then receives as a flat amount, just like addHp's param1.
		Number param = potionTargetUnit._hpController.MaxHp*param1.ConvertNumberToInt(param1)/100f;
		rt_HealPotion.PotionStartSkill(currentActionUnit, potionTargetUnit, param);

	}
}
