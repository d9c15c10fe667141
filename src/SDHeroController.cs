/// <summary>
/// A battle hero's totals: its own stats, then each piece of gear added on, then the relics'
/// percentages over the sum, as the hero detail panel shows them.
/// </summary>
public class SDHeroController : SDBasicProperty
{
	public SDHero _hero;
	public SDArmor _armor;
	public SDMasterHand _masterHand;
	public SDSlaveHand _slaveHand;
	public SDStone _stone1;
	public SDStone _stone2;
	public SDBasicRelic _relic;

	public bool canEquipTwoStones;

	// Mana back at the start of each turn; only a regen buff sets it.
	public Number MPRegenPerTurn = Number.Zero;

	public void InitHeroBasicProperties()
	{
		initData(_hero.LEVEL, _hero.HP, _hero.STR, _hero.DEF, _hero.SPEED, _hero.CRI, _hero.CRIDmg, _hero.DODGE,
			_hero.DmgReduction, _hero.DmgReflection, _hero.GoldRate, _hero.MGDamage, _hero.MGRate, _hero.MP,
			_hero.HPRegenPerTurn, _hero.ID, _hero.Name);
		addGear(_armor);
		addGear(_masterHand);
		addGear(_slaveHand);
		addGear(_stone1);
		// A second stone counts only for a hero that can carry two.
		if (canEquipTwoStones)
		{
			addGear(_stone2);
		}
		addRelicEffect();
	}

	void addGear(SDBasicProperty gear)
	{
		if (gear)
		{
			HP += gear.HP;
			STR += gear.STR;
			DEF += gear.DEF;
			SPEED += gear.SPEED;
			CRI += gear.CRI;
			CRIDmg += gear.CRIDmg;
			DODGE += gear.DODGE;
			DmgReduction += gear.DmgReduction;
			DmgReflection += gear.DmgReflection;
			GoldRate += gear.GoldRate;
			MGDamage += gear.MGDamage;
			MGRate += gear.MGRate;
			MP += gear.MP;
			HPRegenPerTurn += gear.HPRegenPerTurn;
		}
	}
}
