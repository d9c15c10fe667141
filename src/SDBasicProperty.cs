using UnityEngine;

/// <summary>
/// A stat block: a hero, an enemy, a piece of gear or a panel showing them. HP, STR, MP, MGDamage,
/// GoldRate and HPRegenPerTurn are big numbers; the rest are whole values, DEF, DODGE,
/// DmgReduction, DmgReflection, CRI and MGRate in percent. LEVEL is a hero's star count, a gear
/// piece's level and 1 for an enemy.
/// </summary>
public class SDBasicProperty : MonoBehaviour
{
	public int ID;
	public string Name = string.Empty;
	public int LEVEL;

	public Number HP = Number.Zero;
	public Number STR = Number.Zero;
	public int DEF;
	public int SPEED;
	public int CRI;
	public int CRIDmg;
	public int DODGE;
	public int DmgReduction;
	public int DmgReflection;
	public Number GoldRate = Number.Zero;
	public Number MGDamage = Number.Zero;
	public int MGRate;
	public Number MP = Number.Zero;
	public Number HPRegenPerTurn = Number.Zero;

	// Each level past the first adds a tenth of the star table's HP, STR, MP and magic damage.
	private const float GROWTH_PER_LEVEL = 0.1f;

	/// <summary>
	/// A hero from its star-level table row: lv is the level its exp gives, starNum its stars.
	/// </summary>
	public void initHeroData(SDConstants.CareerType careerType, int lv, int starNum, Number hp, Number str, int def, int speed,
		int cri, int criDmg, int dodge, int dmgReduction, int dmgReflection, Number goldRate, Number mgDamage, int mgRate,
		Number mp, Number hpRegenPerTurn, int id, string name)
	{
		float growth = 1f + (lv - 1) * GROWTH_PER_LEVEL;
		initData(starNum, hp * growth, str * growth, def, speed, cri, criDmg, dodge, dmgReduction, dmgReflection,
			goldRate, mgDamage * growth, mgRate, mp * growth, hpRegenPerTurn, id, name);
	}

	public void initData(int lv, Number hp, Number str, int def, int speed, int cri, int criDmg, int dodge,
		int dmgReduction, int dmgReflection, Number goldRate, Number mgDamage, int mgRate, Number mp,
		Number hpRegenPerTurn, int id, string name)
	{
		LEVEL = lv;
		HP = hp;
		STR = str;
		DEF = def;
		SPEED = speed;
		CRI = cri;
		CRIDmg = criDmg;
		DODGE = dodge;
		DmgReduction = dmgReduction;
		DmgReflection = dmgReflection;
		GoldRate = goldRate;
		MGDamage = mgDamage;
		MGRate = mgRate;
		MP = mp;
		HPRegenPerTurn = hpRegenPerTurn;
		ID = id;
		Name = name;
	}

	/// <summary>
	/// An empty gear slot: it adds nothing to the totals.
	/// </summary>
	public void initDataEmpty()
	{
		initData(0, Number.Zero, Number.Zero, 0, 0, 0, 0, 0, 0, 0, Number.Zero, Number.Zero, 0, Number.Zero, Number.Zero, 0, string.Empty);
	}

	/// <summary>
	/// The relics' percentages on HP, STR, MP and magic damage; run once on fresh totals.
	/// </summary>
	public void addRelicEffect()
	{
		HP = HP * (1 + PersistentSingleton<SDDataManager>.Instance.getHpPerc() / 100f);
		STR = STR * (1 + PersistentSingleton<SDDataManager>.Instance.getStrPerc() / 100f);
		MP = MP * (1 + PersistentSingleton<SDDataManager>.Instance.getMpPerc() / 100f);
		MGDamage = MGDamage * (1 + PersistentSingleton<SDDataManager>.Instance.getMgDmgPerc() / 100f);
	}
}
