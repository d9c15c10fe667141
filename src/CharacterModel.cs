/*
 * Drives one character's DragonBones armature by swapping slot displays for UI images, building a
 * random face and helmet on the head slot, playing animations and running a death sequence.
 * setupSlot, initCharacterModel, SetupSuit and changeRandomSuit are empty virtual hooks here.
 * After a suit is set up, callbackSuitSetupCompleted wraps _replaceHeadImg in a HeadContainer that
 * becomes the head slot's display, then layers a child "head" image holding the helmet sprite. The
 * helmet pick is kept in helmetIndex so changeRandomHead can step on from it. IEDie sets _isDead,
 * and from then on changeModelAnim ignores every request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DragonBones;
using DG.Tweening;


public class CharacterModel : MonoBehaviour
{
	public SDConstants.CharacterModelType modelType;
	public bool isFinalBossModel;
	
	/// <summary>
	/// Armature whose slots and animation player the methods below drive; a null value makes
	/// changeModelAnim and Update do nothing for non-final-boss models.
	/// </summary>
	public UnityArmatureComponent _armatureComp;
	
	public Slot _headSlot;
	public Slot _bodySlot;
	public Slot _leftHandSlot;
	public Slot _rightHandSlot;
	public Slot _leftWeaponSlot;
	public Slot _rightWeaponSlot;
	public Slot _leftFootSlot;
	public Slot _rightFootSlot;

	public int _headIndex = -1;
	public int _bodyIndex = -1;
	public int _leftHandIndex = -1;
	public int _rightHandIndex = -1;
	public int _leftWeaponIndex = -1;
	public int _rightWeaponIndex = -1;
	public int _leftFootIndex = -1;
	public int _rightFootIndex = -1;
	public bool _facingRight = true;

	public bool _isDead = false;

	public UnityEngine.UI.Image _replaceHeadImg;
	public UnityEngine.UI.Image _replaceBodyImg;
	public UnityEngine.UI.Image _replaceHandLeftImg;
	public UnityEngine.UI.Image _replaceHandRightImg;
	public UnityEngine.UI.Image _replaceFootLeftImg;
	public UnityEngine.UI.Image _replaceFootRightImg;
	public UnityEngine.UI.Image _replaceEquipLeftImg;
	public UnityEngine.UI.Image _replaceEquipRightImg;

	public GameObject headContainer;
	public int linkedCharacterId;
	public int linkedCharacterHashcode;
	/// <summary>
	/// Number of the current helmet sprite; set by callbackSuitSetupCompleted and advanced by
	/// changeRandomHead.
	/// </summary>
	public int helmetIndex;
	public bool isModelAlignBottom;
	public bool isEnemy = false;
	public bool isBoss= false;

	protected float scaleRatio = 5f;
	/// <summary>
	/// Divisor from texture pixels to image size in replaceSlotDisplay, so a 256 x 128 texture
	/// becomes a 2.56 x 1.28 sizeDelta.
	/// </summary>
	protected float PixelImgToImgRatio = 100f;

	protected const string EMPTY_FILE_ROOT = "Sprites/empty";
	protected const string EQUIP_FILE_ROOT = "Sprites/EquipImage/";

	#region UnityCallbacks
	void Start ()
	{
		
	}
	#endregion

	void OnEnable()
	{
		// A container left with no children is destroyed; the field is nulled at once because
		// Destroy takes effect later, so the next callbackSuitSetupCompleted builds a fresh
		// container.
		if (headContainer && headContainer.transform.childCount == 0)
		{
			Destroy(headContainer);
			headContainer = null;
		}
	}

	public virtual void setupSlot() { }

	public virtual void initCharacterModel(int headId, int bodyId, int hand1Id, int hand2Id, int foot1Id, int foot2Id, int equip1Id, int equip2Id, float scale) { }

	/// <summary>
	/// Finishes the head after a suit is set up: face sprite on _replaceHeadImg, helmet on its
	/// "head" child, sized and offset per sprite. Without _replaceHeadImg there is nothing to build
	/// on, so it returns early.
	/// </summary>
	public void callbackSuitSetupCompleted()
	{
		if (_replaceHeadImg == null)
		{
			return;
		}

		if (!headContainer)
		{
			headContainer = new GameObject ();
			headContainer.name = "HeadContainer";
			// The container takes the head image's old parent and a zero local position, so the
			// head keeps its place after being moved inside it.
			headContainer.transform.SetParent(_replaceHeadImg.transform.parent);
			headContainer.transform.localPosition = Vector3.zero;
			headContainer.transform.localScale = Vector3.one;
		}

		_replaceHeadImg.transform.SetParent(headContainer.transform);


		// The slot now shows the container, so the face and helmet children are drawn and animated
		// together as the head.
		_headSlot.display = headContainer.gameObject;

		_replaceHeadImg.gameObject.SetActive (true);
		_replaceHeadImg.transform.localPosition = new Vector3 (0f, 0f, 0f);
		_replaceHeadImg.transform.localScale = Vector3.one;

		int randomFaceInx;
		// Face sprite choice: above 95 a numbered face is drawn, otherwise one of two fixed faces;
		// each draw passes linkedCharacterId along with the range.
		int headRandom = SDDataManager.Rand (1, 100, linkedCharacterId, 113);
		if (headRandom > 95)
		{
			randomFaceInx = SDDataManager.Rand (1, 38, linkedCharacterId, 111);
			// Numbers below 10 are zero-padded to match the file names, e.g. 7 loads face07 and 12
			// loads face12.
			if (randomFaceInx < 10)
			{
				_replaceHeadImg.sprite = Resources.Load<Sprite> ("Sprites/AnimationImage/face/face0" + randomFaceInx);
			} 
			else
			{
				_replaceHeadImg.sprite = Resources.Load<Sprite> ("Sprites/AnimationImage/face/face" + randomFaceInx);
			}
		} 
		else
		{
			if (SDDataManager.Rand (1, 100, linkedCharacterId, 113) < 33)
			{
				_replaceHeadImg.sprite = Resources.Load<Sprite> ("Sprites/AnimationImage/face/face03");
			} 
			else
			{
				_replaceHeadImg.sprite = Resources.Load<Sprite> ("Sprites/AnimationImage/face/face05");
			}
		}

		// Reuses an existing "head" child when there is one, so repeated calls replace its sprite
		// instead of stacking new images.
		Transform headTransform = _replaceHeadImg.transform.Find ("head");
		UnityEngine.UI.Image headImg = null;
		if (headTransform == null)
		{
			GameObject headGO = new GameObject ();
			headTransform = headGO.transform;
			headTransform.name = "head";
			headTransform.transform.SetParent (_replaceHeadImg.transform);
			headTransform.transform.localPosition = Vector3.zero;
			headTransform.transform.localScale = Vector3.one;
			headImg = headTransform.gameObject.AddComponent<UnityEngine.UI.Image>();
		} 
		else
		{
			headImg = headTransform.gameObject.GetComponent<UnityEngine.UI.Image> ();
		}

		int starNumUpgradeTimes = 0;
		// A hashcode of 0 means no upgrade count is looked up, and the hero data is read with 0
		// upgrades.
		if (linkedCharacterHashcode != 0)
		{
			starNumUpgradeTimes = PersistentSingleton<SDDataManager>.Instance.getStarNumUpgradeTimes (linkedCharacterHashcode);
		}
		SDDataManager.ROHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(linkedCharacterId, starNumUpgradeTimes);
		// Default offset, kept when the model type or index has no entry in the offset helpers.
		Vector2 headImgOffset = new Vector3(0f, 0.053f, 0f);
		// Model types 6, 8 and 9 pick from their own helmet sets; any other type falls through to
		// the male or female sets chosen by heroData.isMale.
		if (modelType == SDConstants.CharacterModelType.CharacterModelType6)
		{
			int randInx = SDDataManager.Rand (1, 6, linkedCharacterId, 9);
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/vampireHead/a" + randInx;
			headImgOffset = getVampireHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType8)
		{
			int randInx = SDDataManager.Rand (1, 6, linkedCharacterId, 9);
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/elfHead/a" + randInx;
			headImgOffset = getElfHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType9)
		{
			int randInx = SDDataManager.Rand (1, 6, linkedCharacterId, 9);
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/angelHead/a" + randInx;
			headImgOffset = getAngelHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (heroData.isMale)
		{
			int randInx = SDDataManager.Rand (1, 55, linkedCharacterId, 9);
			// Star count narrows the range to its own block of helmet numbers; a star count
			// outside 1 to 5 keeps the wide first draw.
			if (heroData.starNum == 1)
			{
				randInx = SDDataManager.Rand (1, 11, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 2)
			{
				randInx = SDDataManager.Rand (12, 22, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 3)
			{
				randInx = SDDataManager.Rand (22, 33, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 4)
			{
				randInx = SDDataManager.Rand (33, 44, linkedCharacterId, 9);
			}
			else if (heroData.starNum == 5)
			{
				randInx = SDDataManager.Rand (44, 55, linkedCharacterId, 9);
			}
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/maleHead/a" + randInx;
			headImgOffset = getMaleHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else
		{
			int randInx = SDDataManager.Rand (1, 40, linkedCharacterId, 9);
			if (heroData.starNum == 1)
			{
				randInx = SDDataManager.Rand (1, 8, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 2)
			{
				randInx = SDDataManager.Rand (9, 16, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 3)
			{
				randInx = SDDataManager.Rand (17, 24, linkedCharacterId, 9);
			} 
			else if (heroData.starNum == 4)
			{
				randInx = SDDataManager.Rand (25, 32, linkedCharacterId, 9);
			}
			else if (heroData.starNum == 5)
			{
				randInx = SDDataManager.Rand (33, 40, linkedCharacterId, 9);
			}
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/femaleHead/a" + randInx;
			headImgOffset = getFemaleHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}

		Vector2 headContainerImgSize = _replaceHeadImg.GetComponent<RectTransform> ().sizeDelta;
		// The helmet is drawn slightly larger than the face, e.g. a 1.0 x 1.0 face gives a 1.13 x
		// 1.1 helmet, with aspect kept so the sprite is not stretched.
		headImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (headContainerImgSize.x + 0.13f, headContainerImgSize.y + 0.1f);
		headImg.preserveAspect = true;
		headImg.GetComponent<RectTransform> ().localPosition = headImgOffset;

		if (GetComponentInParent<CharacterModelController> () != null)
		{
			// Sets the enclosing controller's scale to a fixed 0.8, replacing whatever scale it
			// had rather than multiplying it.
			GetComponentInParent<CharacterModelController> ().transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		}
	}

	public virtual void changeRandomSuit()
	{
		
	} 

	/// <summary>
	/// Steps to the next helmet in the set instead of drawing at random, wrapping at the end of the
	/// set; the rest matches the helmet part of callbackSuitSetupCompleted.
	/// </summary>
	public void changeRandomHead()
	{
		if (_replaceHeadImg == null)
		{
			return;
		}

		Transform headTransform = _replaceHeadImg.transform.Find ("head");
		UnityEngine.UI.Image headImg = null;
		if (headTransform == null)
		{
			GameObject headGO = new GameObject ();
			headTransform = headGO.transform;
			headTransform.name = "head";
			headTransform.transform.SetParent (_replaceHeadImg.transform);
			headTransform.transform.localPosition = Vector3.zero;
			headTransform.transform.localScale = Vector3.one;
			headImg = headTransform.gameObject.AddComponent<UnityEngine.UI.Image>();
		} 
		else
		{
			headImg = headTransform.gameObject.GetComponent<UnityEngine.UI.Image> ();
		}

		int starNumUpgradeTimes = 0;
		if (linkedCharacterHashcode != 0)
		{
			starNumUpgradeTimes = PersistentSingleton<SDDataManager>.Instance.getStarNumUpgradeTimes (linkedCharacterHashcode);
		}
		SDDataManager.ROHeroData heroData = PersistentSingleton<SDDataManager>.Instance.GetHeroDataByID(linkedCharacterId, starNumUpgradeTimes);
		Vector2 headImgOffset = new Vector3(0f, 0.053f, 0f);
		if (modelType == SDConstants.CharacterModelType.CharacterModelType6)
		{
			// Cycles 1 to 5: helmetIndex 3 gives 4, and 5 gives 5 % 5 + 1 = 1.
			int randInx = helmetIndex % 5 + 1;
			helmetIndex = randInx;
			headImgOffset = getVampireHeadOffset (randInx);
			string imgName = "Sprites/AnimationImage/vampireHead/a" + randInx;
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType8)
		{
			// Cycles 1 to 9, e.g. 9 wraps to 1.
			int randInx = helmetIndex % 9 + 1;
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/elfHead/a" + randInx;
			headImgOffset = getElfHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (modelType == SDConstants.CharacterModelType.CharacterModelType9)
		{
			int randInx = helmetIndex % 9 + 1;
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/angelHead/a" + randInx;
			headImgOffset = getAngelHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else if (heroData.isMale)
		{
			// Cycles 1 to 54, e.g. 54 wraps to 1; star count is not consulted here, so any male
			// helmet can come up.
			int randInx = helmetIndex % 54 + 1;
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/maleHead/a" + randInx;
			headImgOffset = getMaleHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}
		else
		{
			// Cycles 1 to 39, e.g. 39 wraps to 1.
			int randInx = helmetIndex % 39 + 1;
			helmetIndex = randInx;
			string imgName = "Sprites/AnimationImage/femaleHead/a" + randInx;
			headImgOffset = getFemaleHeadOffset (randInx);
			headImg.sprite = Resources.Load<Sprite> (imgName);
		}

		Vector2 headContainerImgSize = _replaceHeadImg.GetComponent<RectTransform> ().sizeDelta;
		headImg.GetComponent<RectTransform> ().sizeDelta = new Vector2 (headContainerImgSize.x + 0.13f, headContainerImgSize.y + 0.1f);
		headImg.preserveAspect = true;
		headImg.GetComponent<RectTransform> ().localPosition = headImgOffset;

		if (GetComponentInParent<CharacterModelController> () != null)
		{
			GetComponentInParent<CharacterModelController> ().transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
		}
	}

	public void changeRandomBody()
	{
		// Steps the body through 1, 3, 5, 2, 4 and back to 1: from the initial -1 it gives 0 % 5 +
		// 1 = 1, then 1 gives 3, 5 gives 2, 4 gives 1.
		_bodyIndex = (_bodyIndex + 1) % 5 + 1;
		SetupSuit();
	}

	public virtual void SetupSuit()
	{
		
	}

	/// <summary>
	/// Plays a named animation, or for a final boss model only shakes the transform on hurt, attack
	/// or die. Once _isDead is set, all requests are dropped so the death pose stays.
	/// </summary>
	public void changeModelAnim(string animName, bool isLoop = false)
	{
		if (_isDead)
		{
			return;
		}

		if (isFinalBossModel)
		{
			if (animName == SDConstants.AnimName_HURT || animName == SDConstants.AnimName_ATTACK || animName == SDConstants.AnimName_ATTACK_ENEMY || animName == SDConstants.AnimName_DIE)
			{
				this.transform.DOShakePosition (0.3f, new Vector3 (20f, 20f, 20f), 10, 90f, false);
			}
		}
		else
		{
			if (_armatureComp != null)
			{
				if (animName == SDConstants.AnimName_HURT)
				{
					// Hurt plays at half speed; every other animation resets the speed to normal,
					// so the slow rate does not carry over.
					_armatureComp.animation.timeScale = 0.5f;
				}
				else
				{
					_armatureComp.animation.timeScale = 1.0f;
				}
				if (isLoop)
				{
					// In DragonBones a play count of 0 loops forever and 1 plays once.
					_armatureComp.animation.Play (animName, 0);
				}
				else if (animName == SDConstants.AnimName_ATTACK)
				{
					_armatureComp.animation.Play (animName, 1);
				}
				else if (animName == SDConstants.AnimName_DIE)
				{
					// Death runs as a coroutine so the pose can be held after a delay.
					StartCoroutine (IEDie (animName));
				}
				else
				{
					_armatureComp.animation.Play (animName, 1);
				}
			}
		}
	}

	/// <summary>
	/// Marks the model dead first, so any changeModelAnim calls during the waits are ignored.
	/// changeModelAnim never starts this for a final boss model; that branch runs only when the
	/// coroutine is started directly.
	/// </summary>
	public IEnumerator IEDie(string animName)
	{
		_isDead = true;
		if (isFinalBossModel)
		{
			
		}
		else
		{
			// The replacement images are hidden before the death animation plays.
			setReplaceImgsState (false);

			// resetToPose false keeps the bones where the previous animation left them instead of
			// snapping back to the rest pose.
			_armatureComp.animation.Play(animName, 1).resetToPose = false;
			yield return new WaitForSeconds (0.5f);
		}

		if (isEnemy)
		{
			if (isFinalBossModel)
			{
				playBossFadeAnim ();
			}
			else if (isBoss)
			{
				// A boss freezes on the last frame of the death animation at once and then holds
				// for 2 seconds; an ordinary enemy waits 0.8 seconds first and then freezes.
				_armatureComp.animation.GotoAndStopByProgress(animName, 1f).resetToPose = false;
				yield return new WaitForSeconds (2f);
			}
			else
			{
				yield return new WaitForSeconds (0.8f);
				_armatureComp.animation.GotoAndStopByProgress(animName, 1f).resetToPose = false;
			}
		}
		else
		{
			_armatureComp.animation.GotoAndStopByProgress(animName, 1f).resetToPose = false;
		}
	}

	/// <summary>
	/// Flips only when the requested direction differs from the stored one, so repeated calls with
	/// the same value do not flip back and forth.
	/// </summary>
	public void setFaceDir(bool isFacingRight)
	{
		bool isFlip = false;

		if (_facingRight == true && isFacingRight == false)
		{
			_facingRight = false;
			isFlip = true;
		}
		else if (_facingRight == false && isFacingRight == true)
		{
			_facingRight = true;
			isFlip = true;
		}

		if (isFlip)
		{
			// Negating x mirrors the model; z is forced to 1.
			this.transform.localScale = new Vector3 (-this.transform.localScale.x, this.transform.localScale.y, 1f);
		}
	}

	/// <summary>
	/// Keyboard shortcuts cycle suit, head and body while an armature is present.
	/// </summary>
	void Update()
	{
		if (_armatureComp != null)
		{
			if (Input.GetKeyDown (KeyCode.Space))
			{
				changeRandomSuit();
			}

			if (Input.GetKeyDown (KeyCode.H))
			{
				changeRandomHead ();
			}

			if (Input.GetKeyDown (KeyCode.B))
			{
				changeRandomBody ();
			}
		}
	}

	public void setReplaceImgsState(bool state)
	{
		// The Unity bool check also rejects images whose objects were destroyed, which a plain
		// null check would let through.
		if (_replaceHeadImg != null && _replaceHeadImg)
		{
			_replaceHeadImg.gameObject.SetActive (state);
		}

		if (_replaceBodyImg != null && _replaceBodyImg)
		{
			_replaceBodyImg.gameObject.SetActive (state);
		}

		if (_replaceHandLeftImg != null && _replaceHandLeftImg)
		{
			_replaceHandLeftImg.gameObject.SetActive (state);
		}

		if (_replaceHandRightImg != null && _replaceHandRightImg)
		{
			_replaceHandRightImg.gameObject.SetActive (state);
		}

		if (_replaceFootLeftImg != null && _replaceFootLeftImg)
		{
			_replaceFootLeftImg.gameObject.SetActive (state);
		}

		if (_replaceFootRightImg != null && _replaceFootRightImg)
		{
			_replaceFootRightImg.gameObject.SetActive (state);
		}

		if (_replaceEquipLeftImg != null && _replaceEquipLeftImg)
		{
			_replaceEquipLeftImg.gameObject.SetActive (state);
		}

		if (_replaceEquipRightImg != null && _replaceEquipRightImg)
		{
			_replaceEquipRightImg.gameObject.SetActive (state);
		}
	}

	/// <summary>
	/// Fades only the head and body images to zero alpha over half a second; the other replacement
	/// images are left as they are.
	/// </summary>
	public void playBossFadeAnim()
	{
		if (_replaceHeadImg != null && _replaceHeadImg)
		{
			_replaceHeadImg.DOFade (0f, 0.5f);
		}


		if (_replaceBodyImg != null && _replaceBodyImg)
		{
			_replaceBodyImg.DOFade (0f, 0.5f);
		}
	}

	/// <summary>
	/// Sizes the image from its sprite's texture in pixels divided by PixelImgToImgRatio, then
	/// makes its GameObject the slot's display.
	/// </summary>
	public void replaceSlotDisplay(Image img, Slot slot)
	{
		float imgWidth = img.sprite.texture.width;
		float imgHeight = img.sprite.texture.height;
		img.rectTransform.sizeDelta = new Vector2 (imgWidth / PixelImgToImgRatio, imgHeight / PixelImgToImgRatio);
		slot.display = img.gameObject;
	}

	/// <summary>
	/// Scans the "handheld" CSV rows in order and returns the image of the first row whose id
	/// matches, or string.Empty when none does.
	/// </summary>
	public string getHandheldImageName(int id)
	{
		string imgName = string.Empty;
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("handheld");
		for (int i = 0; i < dataList.Count; i++)
		{
			Dictionary<string, string> dataDic = dataList [i];
			if (PersistentSingleton<SDDataManager>.Instance.getInteger (dataDic ["id"]) == id)
			{
				imgName = dataDic ["image"];
				break;
			}
		}

		return imgName;
	}

	/// <summary>
	/// Hand-tuned offsets for vampire helmets 1 to 5; any other index keeps the default.
	/// </summary>
	public Vector3 getVampireHeadOffset(int randInx)
	{
		Vector3 offset = new Vector3 (0f, 0.053f, 0f);
		if (randInx == 1)
		{
			offset = new Vector3(0f, 0.0361f, 0f);
		}
		else if(randInx == 2)
		{
			offset = new Vector3(-0.0044f, 0.037f, 0f);
		}
		else if(randInx == 3)
		{
			offset = new Vector3(-0.0017f, 0.0421f, 0f);
		}
		else if(randInx == 4)
		{
			offset = new Vector3(-0.0119f, 0.0214f, 0f);
		}
		else if(randInx == 5)
		{
			offset = new Vector3(-0.0054f, 0.0421f, 0f);
		}

		return offset;
	}

	/// <summary>
	/// Hand-tuned offsets for elf helmets 1 to 9; any other index keeps the default.
	/// </summary>
	public Vector3 getElfHeadOffset(int randInx)
	{
		Vector3 offset = new Vector3 (0f, 0.053f, 0f);
		if (randInx == 1)
		{
			offset = new Vector3(0.0034f, 0.0718f, 0f);
		}
		else if(randInx == 2)
		{
			offset = new Vector3(0.0122f, 0.0379f, 0f);
		}
		else if(randInx == 3)
		{
			offset = new Vector3(0.003f, 0.0519f, 0f);
		}
		else if(randInx == 4)
		{
			offset = new Vector3(0.0068f, 0.0379f, 0f);
		}
		else if(randInx == 5)
		{
			offset = new Vector3(0.0024f, 0.011f, 0f);
		}
		else if(randInx == 6)
		{
			offset = new Vector3(0.0113f, 0.0038f, 0f);
		}
		else if(randInx == 7)
		{
			offset = new Vector3(-0.0116f, 0.0491f, 0f);
		}
		else if(randInx == 8)
		{
			offset = new Vector3(-0.001f, 0.0642f, 0f);
		}
		else if(randInx == 9)
		{
			offset = new Vector3(-0.0353f, 0.0545f, 0f);
		}

		return offset;
	}

	/// <summary>
	/// Hand-tuned offsets for angel helmets 1 to 9; any other index keeps the default.
	/// </summary>
	public Vector3 getAngelHeadOffset(int randInx)
	{
		Vector3 offset = new Vector3 (0f, 0.053f, 0f);
		if (randInx == 1)
		{
			offset = new Vector3(-0.0215f, 0.0459f, 0f);
		}
		else if(randInx == 2)
		{
			offset = new Vector3(-0.0f, 0.0483f, 0f);
		}
		else if(randInx == 3)
		{
			offset = new Vector3(-0.0070f, 0.0815f, 0f);
		}
		else if(randInx == 4)
		{
			offset = new Vector3(-0.0183f, 0.0436f, 0f);
		}
		else if(randInx == 5)
		{
			offset = new Vector3(-0.0265f, 0.0380f, 0f);
		}
		else if(randInx == 6)
		{
			offset = new Vector3(-0.0100f, 0.0707f, 0f);
		}
		else if(randInx == 7)
		{
			offset = new Vector3(-0.0049f, 0.0489f, 0f);
		}
		else if(randInx == 8)
		{
			offset = new Vector3(0.0061f, 0.0486f, 0f);
		}
		else if(randInx == 9)
		{
			offset = new Vector3(-0.0205f, 0.0484f, 0f);
		}
			
		return offset;
	}

	/// <summary>
	/// Reads the offset from the "maleHeadOffset" CSV, and falls back to the default when no row
	/// matches.
	/// </summary>
	public Vector3 getMaleHeadOffset(int randInx)
	{
		Vector3 offset = new Vector3 (0f, 0.053f, 0f);
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("maleHeadOffset");
		for (int i = 0; i < dataList.Count; i++)
		{
			Dictionary<string, string> dataDic = dataList [i];
			// The index is compared as text, so 7 matches a row "7" but not "07".
			if (dataDic["index"] == randInx.ToString())
			{
				// Invariant culture makes "0.05" parse the same in every locale; a value that is
				// not a number makes float.Parse throw.
				offset = new Vector3(float.Parse (dataDic ["offsetX"], CultureInfo.InvariantCulture), float.Parse (dataDic ["offsetY"], CultureInfo.InvariantCulture), 0f);
				break;
			}
		}

		return offset;
	}

	/// <summary>
	/// Same lookup as getMaleHeadOffset, against the "femaleHeadOffset" CSV.
	/// </summary>
	public Vector3 getFemaleHeadOffset(int randInx)
	{
		Vector3 offset = new Vector3 (0f, 0.053f, 0f);
		List<Dictionary<string, string>> dataList = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("femaleHeadOffset");
		for (int i = 0; i < dataList.Count; i++)
		{
			Dictionary<string, string> dataDic = dataList [i];
			if (dataDic["index"] == randInx.ToString())
			{
				offset = new Vector3(float.Parse (dataDic ["offsetX"], CultureInfo.InvariantCulture), float.Parse (dataDic ["offsetY"], CultureInfo.InvariantCulture), 0f);
				break;
			}
		}

		return offset;
	}

}
