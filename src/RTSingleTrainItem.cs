/*
 * One slot of the training panel. InitKnight fills it from an owned hero found by hashcode,
 * showing model, rarity frame, career icon, level and name, and computes the exp the hero would
 * give. initEmpty turns it back into an empty slot with the add button. removeBtnTapped asks the
 * RTTrainPageController above it to drop the hero by hashcode. trainPanel must be assigned before
 * InitKnight runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using DG;


public class RTSingleTrainItem : MonoBehaviour
{

    public CharacterModelController itemImg;

    public Image frameImg;

    public Image careerImg;

    public Transform addBtn;

    public Transform removeBtn;

    public Text levelText;

    public Text nameText;

    public Number  itemExp = Number.Zero;

    /// <summary>
    /// Exp this hero is worth as training material, set by getTrainExp in InitKnight.
    /// </summary>
    public Number  itemTrainExp = Number.Zero;

    public int      itemId = 0;

    /// <summary>
    /// Identifies the exact owned hero, not just its type; removal and the model use it.
    /// </summary>
    public int      itemHashcode = 0; 

    public int      itemLevel = 0; 

    public RTTrainPanel trainPanel;

    void Start ()
    {
	    
    }

    public void InitKnight(int heroHashcode)
    {
         removeBtn.gameObject.SetActive(true);
         addBtn.gameObject.SetActive(false); 
         GameDataEditor.GDEHeroData heroOwned = PersistentSingleton<SDDataManager>.Instance.GetHeroOwnedByHashcode(heroHashcode);
         itemId = heroOwned.id;
         itemHashcode = heroOwned.hashCode;
         itemExp = new Number(heroOwned.n_exp);
         SDDataManager.ROHeroData heroCfgData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(heroOwned.id,heroOwned.starNumUpgradeTimes);
         int trainKnightStarNum = trainPanel.trainKnightStarNum;
         int trainKnightLevel = trainPanel.trainKnightLevel;
         int currKnigtLevel = PersistentSingleton<SDDataManager>.Instance.getLevelByExp(new Number(heroOwned.n_exp));
         itemTrainExp = getTrainExp(currKnigtLevel,new Number(heroOwned.n_exp),heroCfgData.starNum,trainKnightLevel,trainKnightStarNum);
         SDConstants.CharacterAnimType careerType = (SDConstants.CharacterAnimType)PersistentSingleton<SDDataManager>.Instance.getHeroCareerById(itemId);
         itemImg.initCharacterModel(itemHashcode,careerType,SDConstants.KNIGHTS_MODLE_RATIO);
         levelText.gameObject.SetActive(true);
         // The frame index is lv plus starNumUpgradeTimes minus one: lv 2 with one upgrade uses
         // frame 2.
         frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityFrameSps[heroOwned.lv + heroOwned.starNumUpgradeTimes - 1];
         careerImg.sprite = PersistentSingleton<SLEffectManager>.Instance.careerIconSps[(int)careerType];
         PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(careerImg,heroOwned.id,0.64f);
         levelText.text = "" + currKnigtLevel;
            if(nameText)
            {
                nameText.text  = SDGameManager.T(heroOwned.name);
            }
    }

    /// <summary>
    /// Computes the larger of exp/10 and 5, doubles it, and adds 6 to the power starNum truncated
    /// to int. For exp 300 and starNum 2 that gives 30*2+36=96. For exp 20 and starNum 1 the floor
    /// of 5 applies, giving 10+6=16.
    /// </summary>
    public Number getTrainExp(int level,Number exp,int starNum,int targetKnigtLevel,int trainKnightStarNum)
    {
        Number trainExp = Number.Zero;

        Number ratioExp = exp / 10.0f;
        Number minNumber = new Number(5);
        Number maxRatioNumber = ratioExp;

        if(minNumber > ratioExp)
        {
            maxRatioNumber = minNumber;
        }

        trainExp = (maxRatioNumber*2.0f) + (int)Mathf.Pow(6,starNum) ;
        return trainExp;
    }

    public void initEmpty()
    {
        itemId = 0;
        frameImg.sprite = PersistentSingleton<SLEffectManager>.Instance.rarityFrameSps[0];
        removeBtn.gameObject.SetActive(false);
        levelText.gameObject.SetActive(false);
        addBtn.gameObject.SetActive(true);
        itemImg.setEmptyCharacterModel();
        // Clears the career icon with a placeholder sprite and resets the rare tag with id 0.
        careerImg.sprite =  Resources.Load<Sprite>("Sprites/empty");
        PersistentSingleton<SDDataManager>.Instance.addRareKnightTag(careerImg,0,1.0f);
    }

    public void removeBtnTapped()
    {
        // Removal goes through the page controller found among the parents, not through
        // trainPanel.
        RTTrainPageController trainPageController = GetComponentInParent<RTTrainPageController>();
        trainPageController.removeTrainKnight(itemHashcode);
        
    }
}
