/*
 * Fills and shows a skill detail panel whose icon, name, MP and description slots are parallel
 * arrays indexed by skill position. initSkillDetailPanel blanks every slot, then calls addSkill
 * for each id. addSkill sets the icon from allSkillsSprites, the localized name and MP text, and
 * the description followed by the value from getExtraSkillDesVal. The panel fades in and out
 * through UIEffectManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SDSkillDetailController : MonoBehaviour {

	public Image[] skillImgs;
	public Text[] skillNameTexts;
	public Text[] skillMpConsumeTexts;
	public Text[] skillTexts;

	//========================================//
	// tatic配置所有skill的Sprite
	//========================================//
	public Sprite[] allSkillsSprites;

	// Use this for initialization
	void Start () {

	}

	public void showSkillDetailPanel()
	{
		PersistentSingleton<UIEffectManager>.Instance.showAnimFadeIn(transform);	
	}

	public void initSkillDetailPanel(int[] skills, string[] names, SDBasicProperty hero, int heroId)
	{
		// Every slot is cleared first, so a hero with fewer skills does not show leftovers from a
		// previous call.
		foreach (Image image in skillImgs)
		{
			image.sprite = Resources.Load<Sprite>("Sprites/empty");
		}
		foreach (Text text in skillNameTexts)
		{
			text.text = string.Empty;
		}
		foreach (Text text in skillMpConsumeTexts)
		{
			text.text = string.Empty;
		}
		foreach (Text text in skillTexts)
		{
			text.text = string.Empty;
		}

		// names and each slot array must have at least skills.Length entries. MP cost is always
		// passed as 0, so the MP text ends in 0.
		for (int i = 0; i < skills.Length; i++)
		{
			addSkill(i, skills[i], names[i], 0, hero, heroId);
		}

	}

	public void addSkill(int skillIndex, int skill, string n, int mpConsume, SDBasicProperty hero, int heroId)
	{ 
		// A negative id, such as the -1 that SDSkillPanelController stores for empty slots, leaves
		// the slot blank.
		if(skill < 0)
		{
			return;
		}

	    // Ids of 50 or more, such as 99, keep the empty sprite but still get their texts. Lower
	    // ids must exist in allSkillsSprites.
	    if(skill < 50)
		{
			skillImgs[skillIndex].sprite = allSkillsSprites[skill];
		}


		skillNameTexts[skillIndex].text = "" + SDGameManager.T("Skill_Name_" + skill);
		// For hero ids 10000001 to 10000005, every slot except the first uses the "_2" name key.
		// Its icon is reloaded from the first ten characters of the current sprite name plus "_2",
		// which needs a sprite name of at least ten characters.
		if(heroId>=10000001 && heroId<=10000005 && skillIndex!=0){
			skillNameTexts[skillIndex].text = "" + SDGameManager.T("Skill_Name_" + skill + "_2");
			string newName = skillImgs[skillIndex].sprite.name.Substring(0,10)+"_2";
			skillImgs[skillIndex].sprite = Resources.Load<Sprite>("Sprites/RTSkillIcon_assets/" + newName);
		}
	    skillMpConsumeTexts[skillIndex].text = SDGameManager.T("MpConsumeText") + mpConsume;
	    skillTexts[skillIndex].text = SDGameManager.T("Skill_DES_" + skill);

	    skillTexts[skillIndex].text += getExtraSkillDesVal(skill, hero);
	                
	}
	 
	/// <summary>
	/// Returns a red value to append to the description, or an empty string for ids without a
	/// branch, such as 0, 1, 12 or 13. Physical skills scale STR by a factor. Magic skills use
	/// MGDamage times (100+MGRate)/100 times a factor: MGDamage 200 with MGRate 50 gives 300, and
	/// skill 4 then shows 225.
	/// </summary>
	public string getExtraSkillDesVal(int skill, SDBasicProperty hero)
	{
		string skillTextAddon = string.Empty;
	    if(skill == 0)
	    {
	    }
	    else if(skill == 2)
	    {
	      skillTextAddon = getValDes(hero.STR*1.5f);
	    }
	    else if(skill == 3)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f);
	    }
	    else if(skill == 4)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f*0.75f);
	    }
	    else if(skill == 5)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f*2.5f);
	    }
	    else if(skill == 6)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f);
	    }
	    else if(skill == 7)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f*0.8f);
	    }
	    else if(skill == 8)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f*0.8f);
	    }
	    else if(skill == 9)
	    {
	      skillTextAddon = getValDes(hero.STR*0.5f);
	    }
	    else if(skill == 10)
	    {
	      skillTextAddon = getValDes(hero.STR*2f);
	    }
	    else if(skill == 11)
	    {
	      skillTextAddon = getValDes(hero.STR*1f);
	    }
	    else if(skill == 14)
	    {
	      skillTextAddon = getValDes(hero.STR*0.5f);
	    }
	    else if(skill == 15)
	    {
	      skillTextAddon = getValDes(hero.STR*1.5f);
	    }
	    else if(skill == 17)
	    {
	      skillTextAddon = getValDes(hero.STR*1f);
	    }
	    else if(skill == 19)
	    {
	      skillTextAddon = getValDes(hero.STR*3f);
	    }
	    else if(skill == 22)
	    {
	      skillTextAddon = getValDes(hero.MGDamage * (100+hero.MGRate)/100.0f*1.5f);
	    }
	    else if(skill == 24)
	    {
	      skillTextAddon = getValDes(hero.STR*2f);
	    }
	    else if(skill == 99)
	    {
	      skillTextAddon = getValDes(hero.STR*1f);
	    }

	    return skillTextAddon;
	}


	public string getValDes(Number val)
	{
		// Wraps the value's string form in a rich-text colour tag inside parentheses.
		return "(<color=#ff0000>" + val + "</color>)";
	}

	public void closeBtnTapped()
	{
		PersistentSingleton<UIEffectManager>.Instance.hideAnimFadeOut(transform);
	}

}
