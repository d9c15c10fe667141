/*
 * Shows a hero's skill icons and keeps parallel arrays of skill ids and names for the detail
 * panel. initSkillPanel hides and blanks every icon and resets ids to -1 and names to empty. It
 * then calls addSkill for each name, which maps the name to a numeric code, records it, and shows
 * its icon. showSkillsDetailPanel passes the stored arrays, hero and hero id to
 * SDSkillDetailController, which skips the -1 slots.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SDSkillPanelController : MonoBehaviour {

    public Image[] skillImgs;

    //=============================================//
    // 用于存储技能的名字和技能 id， 用于展示技能Panel
    //=============================================//
    public string[] skillNames;
    /// <summary>
    /// -1 marks an empty slot, and the detail panel skips negative ids.
    /// </summary>
    public int[] skillIds;
    //=============================================//

    //=============================================//
    // tatic配置所有skill的Sprite
    //=============================================//
    public Sprite[] allSkillsSprites;

    public SDSkillDetailController skillDetailController;

    /// <summary>
    /// Stored so that the parameterless showSkillsDetailPanel can forward the last hero passed to
    /// initSkillPanel.
    /// </summary>
    public SDBasicProperty _hero;

    /// <summary>
    /// Set on every addSkill call. If skills is empty it keeps the value from the previous hero.
    /// </summary>
    public int currheroId;

	// Use this for initialization
	void Start () {

	}
	
    public void initSkillPanel(List<string> skills, SDBasicProperty hero, int heroId)
    {
        _hero = hero;
        foreach (Image image in skillImgs)
        {
            image.sprite = Resources.Load<Sprite>("Sprites/empty");
            image.gameObject.SetActive(false);
        }
		for (int i = 0; i < skillIds.Length; i++)
		{
		    skillIds[i] = -1;
		}
		for (int i = 0; i < skillNames.Length; i++)
		{
		    skillNames[i] = string.Empty;
		}

        // skills.Count must not exceed the lengths of skillImgs, skillIds or skillNames.
        for (int i = 0; i < skills.Count; i++)
        {        	
            addSkill(i, skills[i], hero, heroId);
        }
        
    }

    public void addSkill(int skillIndex, string skill, SDBasicProperty hero, int heroId)
    { 
	    // A name that matches no branch keeps code 0, the same as "Taunt". It therefore gets
	    // Taunt's icon and id while its own name string is stored.
	    int skillCode = 0;
	    if(skill == "Taunt") { skillCode = 0; }
	    else if(skill == "Block") { skillCode = 1; }
	    else if(skill == "Slash") { skillCode = 2; }
	    else if(skill == "Fireball") { skillCode = 3; }
	    else if(skill == "Storm") { skillCode = 4; }
	    else if(skill == "EnergyBlast") { skillCode = 5; }
	    else if(skill == "Heal") { skillCode = 6; }
	    else if(skill == "Purify") { skillCode = 7; }
	    else if(skill == "GroupHeal") { skillCode = 8; }
	    else if(skill == "AOEArrow") { skillCode = 9; }
	    else if(skill == "Shoot") { skillCode = 10; }
	    else if(skill == "FireArrow") { skillCode = 11; }
	    else if(skill == "Bless") { skillCode = 12; }
	    else if(skill == "Shield") { skillCode = 13; }
	    else if(skill == "Punish") { skillCode = 14; }
	    else if(skill == "Sneak") { skillCode = 15; }
	    else if(skill == "Hide") { skillCode = 16; }
	    else if(skill == "Poison") { skillCode = 17; }
	    else if(skill == "Drunk") { skillCode = 18; }
	    else if(skill == "Duel") { skillCode = 19; }
	    else if(skill == "Bullshit") { skillCode = 20; }
	    else if(skill == "Protect") { skillCode = 21; }
	    else if(skill == "Cure") { skillCode = 22; }
	    else if(skill == "Sleep") { skillCode = 23; }
	    else if(skill == "HeavenSword") { skillCode = 24; }
	    else if(skill == "Immortality") { skillCode = 25; }
	    else if(skill == "Revive") { skillCode = 26; }


	    // The code is both the id sent to the detail panel and the index into allSkillsSprites.
	    skillIds[skillIndex ] = skillCode;
		skillNames[skillIndex ] = skill;

    	skillImgs[skillIndex].sprite = allSkillsSprites[skillCode];
    	skillImgs[skillIndex].gameObject.SetActive(true);
    	currheroId = heroId;

		// Unlike the detail panel, this also swaps the first slot to its "_2" icon, built from the
		// first ten characters of the sprite name.
		if(heroId>=10000001 && heroId<=10000005){
			string newName = skillImgs[skillIndex].sprite.name.Substring(0,10)+"_2";
			skillImgs[skillIndex].sprite = Resources.Load<Sprite>("Sprites/RTSkillIcon_assets/" + newName);
		}

    }

	public void showSkillsDetailPanel()
	{		
		showSkillsDetail(skillIds, skillNames, _hero, currheroId);
	}

    public void showSkillsDetail(int[] ids, string[] names, SDBasicProperty hero, int heroId)
    {
        // Initialising before showing lets the panel fade in with the new contents already filled.
        skillDetailController.initSkillDetailPanel(ids, names, hero, heroId);
        skillDetailController.showSkillDetailPanel();
    }
}
