/*
 * Player-facing state is read and changed here: startup loading of CSV tables, coin, gem and
 * play-time totals, level progress per game mode, equipment stacks, and hero records held in
 * playerData. Coin values are kept as strings and converted through Number on every read and
 * write. Equipment and hero entries each get a small index, the smallest unused one from 1 to 199,
 * and their record keys are built from it. Most changes that players see also feed
 * addAchievementDataByType and post a NotificationCenter message, so listeners can refresh after
 * the data has changed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class SDDataManager : PersistentSingleton<SDDataManager> {

	// !!! using this function to load data into memory at the first time you open the game
	public IEnumerator IELoadFileAsynchronously()
	{
		// Must run as a coroutine, for example through StartCoroutine; called directly, it only
		// builds an iterator and loads nothing. The 28 tables are read one at a time, with a wait
		// after each, so the load is spread over about 28 × READ_CSV_TIME seconds instead of one
		// long frame.
		achievementTable = ReadDataFromCSV("achievement");
		// Waiting after every read, not once at the end, is what spreads the parsing cost over
		// several frames.
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		armorTable = ReadDataFromCSV("armor");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		decorationTable = ReadDataFromCSV("decoration");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		enemyTable = ReadDataFromCSV("enemy");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		femaleHeadOffsetTable = ReadDataFromCSV("femaleHeadOffset");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		femaleNamesTable = ReadDataFromCSV("femaleNames");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		forgeLvUpTable = ReadDataFromCSV("forgeLvUp");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		forgeMaterialTable = ReadDataFromCSV("forgeMaterial");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		handheldTable = ReadDataFromCSV("handheld");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		maleHeadOffsetTable = ReadDataFromCSV("maleHeadOffset");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		maleNamesTable = ReadDataFromCSV("maleNames");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		materialTable = ReadDataFromCSV("material");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightLvUpTable = ReadDataFromCSV("knightLvUp");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		potionTable = ReadDataFromCSV("potion");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		relicTable = ReadDataFromCSV("relic");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		stoneTable = ReadDataFromCSV("stone");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		targetTable = ReadDataFromCSV("target");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		// The animation tables use a separate reader that loads from the Data/animation resource
		// folder, unlike the general tables above.
		enemyAnimTable = ReadAnimDataFromCSV("enemyAnim");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim0Table = ReadAnimDataFromCSV("knightAnim0");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim1Table = ReadAnimDataFromCSV("knightAnim1");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim2Table = ReadAnimDataFromCSV("knightAnim2");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim3Table = ReadAnimDataFromCSV("knightAnim3");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim4Table = ReadAnimDataFromCSV("knightAnim4");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim5Table = ReadAnimDataFromCSV("knightAnim5");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim6Table = ReadAnimDataFromCSV("knightAnim6");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim7Table = ReadAnimDataFromCSV("knightAnim7");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		knightAnim8Table = ReadAnimDataFromCSV("knightAnim8");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
		mainTargetTable = ReadDataFromCSV("mainTarget");
		yield return new WaitForSeconds(SDConstants.READ_CSV_TIME);
	}

	/// <summary>
	/// Lazily caches only the enemy table and the nine knight tables, each in its own field, so the
	/// first call parses and later calls return the same list; any list filled by the startup
	/// coroutine is reused as is.
	/// </summary>
	public List<Dictionary<string, string>> ReadAnimFromCSV(string filename){
		if (filename == "enemyAnim") {
			if (enemyAnimTable == null) {
				enemyAnimTable = ReadAnimDataFromCSV("enemyAnim");
			}
			return enemyAnimTable;
		} else if (filename == "knightAnim0") {
			if (knightAnim0Table == null) {
				knightAnim0Table = ReadAnimDataFromCSV("knightAnim0");
			}
			return knightAnim0Table;
		} else if (filename == "knightAnim1") {
			if (knightAnim1Table == null) {
				knightAnim1Table = ReadAnimDataFromCSV("knightAnim1");
			}
			return knightAnim1Table;
		} else if (filename == "knightAnim2") {
			if (knightAnim2Table == null) {
				knightAnim2Table = ReadAnimDataFromCSV("knightAnim2");
			}
			return knightAnim2Table;
		} else if (filename == "knightAnim3") {
			if (knightAnim3Table == null) {
				knightAnim3Table = ReadAnimDataFromCSV("knightAnim3");
			}
			return knightAnim3Table;
		} else if (filename == "knightAnim4") {
			if (knightAnim4Table == null) {
				knightAnim4Table = ReadAnimDataFromCSV("knightAnim4");
			}
			return knightAnim4Table;
		} else if (filename == "knightAnim5") {
			if (knightAnim5Table == null) {
				knightAnim5Table = ReadAnimDataFromCSV("knightAnim5");
			}
			return knightAnim5Table;
		} else if (filename == "knightAnim6") {
			if (knightAnim6Table == null) {
				knightAnim6Table = ReadAnimDataFromCSV("knightAnim6");
			}
			return knightAnim6Table;
		} else if (filename == "knightAnim7") {
			if (knightAnim7Table == null) {
				knightAnim7Table = ReadAnimDataFromCSV("knightAnim7");
			}
			return knightAnim7Table;
		} else if (filename == "knightAnim8") {
			if (knightAnim8Table == null) {
				knightAnim8Table = ReadAnimDataFromCSV("knightAnim8");
			}
			return knightAnim8Table;
		} else {
			// Names outside the cached set are parsed again on every call and never stored.
			return ReadAnimDataFromCSV(filename);
		}
	}

	public List<Dictionary<string, string>> ReadAnimDataFromCSV(string filename)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		// Resources.Load returns null when nothing exists at that path, the as-cast then leaves
		// bindata null, and reading .text throws NullReferenceException, so the file name must
		// match an asset exactly.
		TextAsset bindata = Resources.Load("Data/animation/" + filename) as TextAsset;
		// The raw text is split into rows of string fields first, and the converter then turns
		// those rows into the list of dictionaries that callers index by column name.
		List<string[]> read = I2.Loc.LocalizationReader.ReadCSV(bindata.text);
		list = ROHelper.ConvertCsvListToDictWithAttributes (read);
		return list;
	}

	/// <summary>
	/// Gets the current version code.
	/// </summary>
	/// <returns>The current version code.</returns>
	public string getCurrVersion()
	{
		return SDConstants.CURR_VERSION_CODE;
	}

	/// <summary>
	/// Gets the player online time.
	/// </summary>
	/// <returns>The player online time.</returns>
	public int GetPlayerOnlineTime()
	{
		return playerData.onlineTime;
	}

	/// <summary>
	/// Changes the player online time.
	/// </summary>
	public void ChangePlayerOnlineTime(int val)
	{
		// The sum is added only if it cannot pass int.MaxValue; for example, with onlineTime at
		// int.MaxValue − 5 and val 10, the call changes nothing. Negative values always pass this
		// test.
		if (val <= int.MaxValue - playerData.onlineTime) {
			playerData.onlineTime += val;
		}
		// avoid errors: value overflow
		if (playerData.onlineTime < 0) {
			// A negative val larger than the current total would leave a negative time, so the
			// total is clamped to zero instead.
			playerData.onlineTime = 0;
		}
	}
	public void resetPlayerOnlineTime()
	{
		playerData.onlineTime = 0;
	}

	/// <summary>
	/// Gets the coin.
	/// </summary>
	/// <returns>The coin.</returns>
	public Number GetCoin()
	{
		// The coin total is stored as a string so it can hold values beyond int; each read builds
		// a fresh Number from that string.
		return new Number(playerData.n_coin);
	}

	/// <summary>
	/// Sets the coin.
	/// </summary>
	/// <param name="val">Value.</param>
	public void SetCoin(Number val)
	{
		playerData.n_coin = val.ConvertNumberToString (val);
	}

	/// <summary>
	/// Adds the coin.
	/// </summary>
	/// <param name="val">Value.</param>
	public void AddCoin(Number val)
	{
		// The total is rebuilt from its stored string, added to, and written back as a string, so
		// nothing else needs to keep a Number copy in step.
		Number temp = new Number(playerData.n_coin);
		playerData.n_coin = temp.ConvertNumberToString (temp + val);
		// The achievement counter takes an int, so only gains below one billion are converted and
		// counted; larger gains still change the balance but add no achievement progress.
		if(val < new Number("1000000000")) { // remove BUG: add too more number gold at one time cause lead to int Overflow
			addAchievementDataByType ("earnGold", getInteger (val.ConvertNumberToString (val)));
		}
		// Posted after the stored value has changed, so listeners that read GetCoin see the new
		// total.
		NotificationCenter.DefaultCenter.PostNotification (this, "CoinsNumberChanged");
	}

	public void AddCoin(int val){
		// The int is passed through its decimal string form, because that is the shown way to
		// build a Number.
		AddCoin (new Number ("" + val));
	}
	/// <summary>
	/// Subs the coin.
	/// </summary>
	/// <param name="val">Value.</param>
	public void SubCoin(Number val)
	{
		Number temp = new Number(playerData.n_coin);
		// Same string round trip as AddCoin, but with no achievement update.
		playerData.n_coin = temp.ConvertNumberToString (temp - val);
		NotificationCenter.DefaultCenter.PostNotification (this, "CoinsNumberChanged");
	}

	public void SubCoin(int val){
		SubCoin (new Number ("" + val));
	}
	/// <summary>
	/// Gets the gem.
	/// </summary>
	/// <returns>The gem.</returns>
	public int GetGem()
	{
		return playerData.gem;
	}

	/// <summary>
	/// Changes the gem.
	/// </summary>
	/// <param name="val">Value.</param>
	public void ChangeGem(int val)
	{
		// Only gains count toward the gem achievement; spending passes a negative val and is
		// skipped here.
		if (val > 0) {
			addAchievementDataByType ("earnGem", val);
		}
		playerData.gem += val;
		// The save runs on every call, including a zero change, so each gem change is written out
		// at once.
		GameDataEditor.GDEDataManager.Save();
		// A zero change logs nothing and posts no notification.
		if (val != 0) {
			Debug.Log ("robin ChangeGem " + val);
			NotificationCenter.DefaultCenter.PostNotification (this, "GemsNumberChanged");
		}
	}

	public int GetDimension()
	{
		return playerData.dimension;
	}
	public void SetDimension(int val)
	{
		playerData.dimension = val;
	}

	/// <summary>
	/// Gets the max pass level.
	/// </summary>
	/// <returns>The max pass level.</returns>
	public int GetMaxPassLevel(){
		// Each game mode keeps its own best level; a mode not listed here reads the Normal value.
		if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Normal) {
			return playerData.maxPassLevel;
		} else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut) {
			return playerData.maxHutPassLevel;
		} else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain) {
			return playerData.maxMountainPassLv;
		} else {
			return playerData.maxPassLevel;
		}
	}

    /// <summary>Sets the new best level.</summary>
    public void SetNewBestLevel(int val)
    {
        // Written only in Normal mode, and only when the new value is higher, so the stored best
        // never goes down.
        if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Normal
            && val > playerData.newBestLevel) {
            playerData.newBestLevel = val;
        }
    }

    /// <summary>Gets the best level.</summary>
    public int GetNewBestLevel()
    {
        return playerData.newBestLevel;
    }

	/// <summary>
	/// Sets the max pass level.
	/// </summary>
	/// <param name="val">Value.</param>
	public void SetMaxPassLevel(int val){
		// Unlike the getter, a mode not listed here writes nothing at all, instead of falling back
		// to the Normal field.
		if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Normal) {
			playerData.maxPassLevel = val;
		} else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Hut) {
			playerData.maxHutPassLevel = val;
		} else if (PersistentSingleton<SDGameManager>.Instance.gameType == SDConstants.GameType.Mountain) {
			playerData.maxMountainPassLv = val;
		}
	}


	/// <summary>
	/// Gets the last pass level.
	/// </summary>
	/// <returns>The last pass level.</returns>
	public int GetLastPassLevel(){
		return playerData.lastPassLevel;
	}
	/// <summary>
	/// Sets the last pass level.
	/// </summary>
	/// <param name="val">Value.</param>
	public void SetLastPassLevel(int val){
		playerData.lastPassLevel = val;
	}

	/// <summary>
	/// 增加装备
	/// </summary>
	public void addEquip(SDConstants.EquipType type, int id, int lv, int equipType, int num=1){
		// New equipment from this path always starts at upgrade level 0; an EquipType not listed
		// here adds nothing.
		if (type == SDConstants.EquipType.Armor) {
			addArmor (id, lv, 0, equipType, num);
		} else if (type == SDConstants.EquipType.Handheld) {
			addHandheld (id, lv, 0, equipType, num);
		} else if (type == SDConstants.EquipType.Stone) {
			addStone (id, lv, 0, equipType, num);
		}
	}
	/// <summary>
	/// Adds num copies to an existing stack with the same id, lv and upLv, or else starts a new
	/// stack; the armorType of an existing stack is not compared. Achievement progress is counted
	/// in both cases.
	/// </summary>
	public void addArmor(int id, int lv, int upLv, int type, int num=1){
		addAchievementDataByType ("ownEquip", num);
		bool hasItem = false;
		if (playerData.armors.Count != 0) {
			foreach (GameDataEditor.GDEArmorData item in playerData.armors) {
				// Stops at the first match, so any later stacks with the same key are never
				// changed.
				if (item.id == id && item.lv == lv && item.upLv == upLv) {
					item.num += num;
					hasItem = true;
					break;
				}
			}
		}
		if (!hasItem) {
			// A new stack takes the smallest unused index, and its record key is built from it;
			// for example, with indexes 1, 2 and 4 in use, the key becomes armor3.
			int indexNeed = GetNewArmorIndex ();
			GameDataEditor.GDEArmorData data = new GameDataEditor.GDEArmorData ("armor" + indexNeed);
			data.id = id;
			data.lv = lv;
			data.num = num;
			data.index = indexNeed;
			data.upLv = upLv;
			data.armorType = type;
			playerData.armors.Add (data);
			// This call follows only the list Add; a change to num on an existing stack is not
			// followed by it.
			playerData.Set_armors ();
		}
	}
	/// <summary>
	/// Same stacking and indexing steps as addArmor, applied to the handheld list and handheld
	/// record keys.
	/// </summary>
	public void addHandheld(int id, int lv, int upLv, int type, int num=1){
		addAchievementDataByType ("ownEquip", num);
		bool hasItem = false;
		if (playerData.handhelds.Count != 0) {
			foreach (GameDataEditor.GDEHandheldData item in playerData.handhelds) {
				if (item.id == id && item.lv == lv && item.upLv == upLv) {
					item.num += num;
					hasItem = true;
					break;
				}
			}
		}
		if (!hasItem) {
			int indexNeed = GetNewHandheldIndex ();
			GameDataEditor.GDEHandheldData data = new GameDataEditor.GDEHandheldData ("handheld" + indexNeed);
			data.id = id;
			data.lv = lv;
			data.num = num;
			data.handheldType = type;
			data.upLv = upLv;
			data.index = indexNeed;
			playerData.handhelds.Add (data);
			playerData.Set_handhelds ();
		}
	}
	/// <summary>
	/// Same stacking and indexing steps as addArmor, applied to the stone list and stone record
	/// keys.
	/// </summary>
	public void addStone(int id, int lv, int upLv, int type, int num=1){
		addAchievementDataByType ("ownEquip", num);
		bool hasItem = false;
		if (playerData.stones.Count != 0) {
			foreach (GameDataEditor.GDEStoneData item in playerData.stones) {
				if (item.id == id && item.lv == lv && item.upLv == upLv) {
					item.num += num;
					hasItem = true;
					break;
				}
			}
		}
		if (!hasItem) {
			int indexNeed = GetNewStoneIndex ();
			GameDataEditor.GDEStoneData data = new GameDataEditor.GDEStoneData ("stone" + indexNeed);
			data.id = id;
			data.lv = lv;
			data.num = num;
			data.index = indexNeed;
			data.upLv = upLv;
			data.stoneType = type;
			playerData.stones.Add (data);
			playerData.Set_stones ();
		}
	}
	/// <summary>
	/// Gets the equip level by identifier.
	/// </summary>
	/// <returns>The equip level by identifier.</returns>
	/// <param name="type">Type.</param>
	/// <param name="equipId">Equip identifier.</param>
	public int getEquipLevelById(SDConstants.EquipType type, int equipId, int upLv){
		// An EquipType not listed here returns 0.
		int resultLv = 0;
		if (type == SDConstants.EquipType.Armor) {
			resultLv = getArmorLevelById (equipId, upLv);
		} else if (type == SDConstants.EquipType.Stone) {
			resultLv = getStoneLevelById (equipId, upLv);
		} else if (type == SDConstants.EquipType.Handheld) {
			resultLv = getHandheldLevelById (equipId, upLv);
		}
		return resultLv;
	}
	/// <summary>
	/// The base level comes from the first armor-table row whose id column matches, and upLv is
	/// added to it; for example, base 5 with upLv 2 gives 7. With no matching row the base stays 0,
	/// so the result is upLv alone.
	/// </summary>
	public int getArmorLevelById(int equipId, int upLv){
		int resultLv = 0;
		List<Dictionary<string,string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("armor");
		for (int i = 0; i < list.Count; i++) {
			var record = list [i];
			if (getInteger (record ["id"]) == equipId) {
				resultLv = getInteger(record["level"]);
				break;
			}
		}
		resultLv = resultLv + upLv;
		return resultLv;
	}
	/// <summary>
	/// Same lookup as getArmorLevelById, run on the stone table.
	/// </summary>
	public int getStoneLevelById(int equipId, int upLv){
		int resultLv = 0;
		List<Dictionary<string,string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("stone");
		for (int i = 0; i < list.Count; i++) {
			var record = list [i];
			if (getInteger (record ["id"]) == equipId) {
				resultLv = getInteger(record["level"]);
				break;
			}
		}
		resultLv = resultLv + upLv;
		return resultLv;
	}
	/// <summary>
	/// Same lookup as getArmorLevelById, run on the handheld table.
	/// </summary>
	public int getHandheldLevelById(int equipId, int upLv){
		int resultLv = 0;
		List<Dictionary<string,string>> list = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV ("handheld");
		for (int i = 0; i < list.Count; i++) {
			var record = list [i];
			if (getInteger (record ["id"]) == equipId) {
				resultLv = getInteger(record["level"]);
				break;
			}
		}
		resultLv = resultLv + upLv;
		return resultLv;
	}
	/// <summary>
	/// Takes num from the first armor stack with this id and upLv, ignoring lv, then subtracts one
	/// for each hero whose armor slot holds the same id and upLv; for example, a stack of 3 with
	/// two heroes wearing it gives 1.
	/// </summary>
	public int getUnequipedArmorNumById(int equipId, int upLv){
		int resultLv = 0;
		foreach (GameDataEditor.GDEArmorData item in playerData.armors) {
			if (item.id == equipId && item.upLv == upLv) {
				resultLv = item.num;
				break;
			}
		}
		// Empty slots hold equipId 0, so they only match a request for id 0.
		foreach (GameDataEditor.GDEHeroData kt in playerData.heroesOwned) {
			if (kt.equipedArmor != null) {
				if (kt.equipedArmor.equipId == equipId && kt.equipedArmor.equipUpLv == upLv) {
					resultLv--;
				}
			}
		}
		return resultLv;
	}
	/// <summary>
	/// Same count as getUnequipedArmorNumById, but each hero has two handheld slots, so a hero
	/// holding the item in both hands subtracts two.
	/// </summary>
	public int getUnequipedHandheldNumById(int equipId, int upLv){
		int resultLv = 0;
		foreach (GameDataEditor.GDEHandheldData item in playerData.handhelds) {
			if (item.id == equipId && item.upLv == upLv) {
				resultLv = item.num;
				break;
			}
		}
		foreach (GameDataEditor.GDEHeroData kt in playerData.heroesOwned) {
			if (kt.equipedMasterHand != null) {
				if (kt.equipedMasterHand.equipId == equipId && kt.equipedMasterHand.equipUpLv == upLv) {
					resultLv--;
				}
			}
			if (kt.equipedSlaveHand != null) {
				if (kt.equipedSlaveHand.equipId == equipId && kt.equipedSlaveHand.equipUpLv == upLv) {
					resultLv--;
				}
			}
		}
		return resultLv;
	}
	/// <summary>
	/// Same count as the handheld version, with the two stone slots checked for each hero.
	/// </summary>
	public int getUnequipedStoneNumById(int equipId, int upLv){
		int resultLv = 0;
		foreach (GameDataEditor.GDEStoneData item in playerData.stones) {
			if (item.id == equipId && item.upLv == upLv) {
				resultLv = item.num;
				break;
			}
		}
		foreach (GameDataEditor.GDEHeroData kt in playerData.heroesOwned) {
			if (kt.equipedStone1 != null) {
				if (kt.equipedStone1.equipId == equipId && kt.equipedStone1.equipUpLv == upLv) {
					resultLv--;
				}
			}
			if (kt.equipedStone2 != null) {
				if (kt.equipedStone2.equipId == equipId && kt.equipedStone2.equipUpLv == upLv) {
					resultLv--;
				}
			}
		}
		return resultLv;
	}
	/// <summary>
	/// Removes num copies from the first stack with this id and upLv; lv is not compared. If the
	/// stack holds num or fewer, the whole stack is removed, so selling 5 from a stack of 3 leaves
	/// nothing and returns no error.
	/// </summary>
	public void sellArmor(int id, int upLv, int num = 1){
		if (playerData.armors.Count != 0) {
			foreach (GameDataEditor.GDEArmorData item in playerData.armors) {
				if (item.id == id && item.upLv == upLv) {
					// A strict comparison: a stack of exactly num copies is removed rather than
					// left at zero.
					if (item.num > num) {
						item.num -= num;
					} else {
						playerData.armors.Remove (item);
						playerData.Set_armors ();
					}
					// Leaving the loop straight after Remove stops the foreach from moving on over
					// a changed list, which would throw InvalidOperationException.
					break;
				}
			}
		}
	}
	/// <summary>
	/// Same removal rules as sellArmor, applied to the handheld list.
	/// </summary>
	public void sellHandheld(int id, int upLv, int num = 1){
		if (playerData.handhelds.Count != 0) {
			foreach (GameDataEditor.GDEHandheldData item in playerData.handhelds) {
				if (item.id == id && item.upLv == upLv) {
					if (item.num > num) {
						item.num -= num;
					} else {
						playerData.handhelds.Remove (item);
						playerData.Set_handhelds ();
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// Same removal rules as sellArmor, applied to the stone list.
	/// </summary>
	public void sellStone(int id, int upLv, int num = 1){
		if (playerData.stones.Count != 0) {
			foreach (GameDataEditor.GDEStoneData item in playerData.stones) {
				if (item.id == id && item.upLv == upLv) {
					if (item.num > num) {
						item.num -= num;
					} else {
						playerData.stones.Remove (item);
						playerData.Set_stones ();
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// Shows the permanet potion.
	/// </summary>
	/// <returns><c>true</c>, if permanet potion was shown, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool showPermanetPotion(string id){
		// The id string is converted to an int before the range test.
		int val = PersistentSingleton<SDDataManager>.Instance.getInteger (id);
		// Ids inside this fixed range are hidden on about 92% of calls, based on a fresh random
		// draw each time; every other id is always shown.
		if(val>=10078 && val<=10089 && UnityEngine.Random.Range(0f,1f)<0.92f){
			return false;
		}
		return true;
	}
	public void setHeroOwned(int id, int lv, Number exp, int hashCode, string name, Number fightForce, 
		int starNumUpgradeTimes = 0)
	{
		// The hero takes the smallest unused hero index, and the keys of the hero record and all
		// five slot records are built from it.
		int indexNeed = GetNewHeroIndex();
		GameDataEditor.GDEHeroData data = new GameDataEditor.GDEHeroData("hero"+indexNeed);
		data.id = id;
		data.index = indexNeed;
		data.n_exp = exp.ConvertNumberToString(exp);
		data.lv = lv;
		data.name = name;
		data.n_fightForce = fightForce.ConvertNumberToString (fightForce);

		data.state = 0;
		data.hashCode = hashCode;
		data.n_hpPotionAdd = "0";
		data.n_mpPotionAdd = "0";
		data.n_defPotionAdd = "0";
		data.n_strPotionAdd = "0";
		data.n_mgDamagePotionAdd = "0";
		data.starNumUpgradeTimes = starNumUpgradeTimes;

		// Each of the five slots gets its own empty equipment record, with every field at 0, added
		// to playerData.equipments before it is linked to the hero; equipId 0 is what the
		// unequipped counts treat as an empty slot.
		GameDataEditor.GDEEquipmentData equip = new GameDataEditor.GDEEquipmentData ("heroEquipedArmor" + data.index);
		equip.equipId = 0;
		equip.equipLv = 0;
		equip.equipUpLv = 0;
		equip.equipType = 0;
		equip.equipFightForce = 0;
		playerData.equipments.Add (equip);
		playerData.Set_equipments ();
		data.equipedArmor = equip;

		GameDataEditor.GDEEquipmentData equipHand = new GameDataEditor.GDEEquipmentData ("heroEquipedMasterHandheld" + data.index);
		equipHand.equipId = 0;
		equipHand.equipLv = 0;
		equipHand.equipUpLv = 0;
		equipHand.equipType = 0;
		equipHand.equipFightForce = 0;
		playerData.equipments.Add (equipHand);
		playerData.Set_equipments ();
		data.equipedMasterHand = equipHand;

		GameDataEditor.GDEEquipmentData equipHand2 = new GameDataEditor.GDEEquipmentData ("heroEquipedSlaveHandheld" + data.index);
		equipHand2.equipId = 0;
		equipHand2.equipLv = 0;
		equipHand2.equipUpLv = 0;
		equipHand2.equipType = 0;
		equipHand2.equipFightForce = 0;
		playerData.equipments.Add (equipHand2);
		playerData.Set_equipments ();
		data.equipedSlaveHand = equipHand2;

		GameDataEditor.GDEEquipmentData stone1 = new GameDataEditor.GDEEquipmentData ("heroEquipedStone1" + data.index);
		stone1.equipId = 0;
		stone1.equipLv = 0;
		stone1.equipUpLv = 0;
		stone1.equipType = 0;
		stone1.equipFightForce = 0;
		playerData.equipments.Add (stone1);
		playerData.Set_equipments ();
		data.equipedStone1 = stone1;

		GameDataEditor.GDEEquipmentData stone2 = new GameDataEditor.GDEEquipmentData ("heroEquipedStone2" + data.index);
		stone2.equipId = 0;
		stone2.equipLv = 0;
		stone2.equipUpLv = 0;
		stone2.equipType = 0;
		stone2.equipFightForce = 0;
		playerData.equipments.Add (stone2);
		playerData.Set_equipments ();
		data.equipedStone2 = stone2;

		playerData.heroesOwned.Add(data);
		playerData.Set_heroesOwned();

		// These five ids also set their own ownership flags; any other id sets none.
		if (id == 10000001) {
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight1Owned = true;
		} else if (id == 10000002) {
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight2Owned = true;
		} else if (id == 10000003) {
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight3Owned = true;
		} else if (id == 10000004) {
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight4Owned = true;
		} else if (id == 10000005) {
			PersistentSingleton<SDDataManager>.Instance.playerData.rareKnight5Owned = true;
		}

		// The achievement counter takes an int, so fight force of one billion or more is not
		// reported.
		if (fightForce < 1000000000) { // 战斗力超过10亿，应该是算错可能BUG了数值，故舍弃掉这种不正确的结果
			addAchievementDataByType ("ownKnightFightForce", fightForce.ConvertNumberToInt (fightForce));
		}

		// Posted only after the hero has been added to heroesOwned, so listeners see the new
		// count.
		NotificationCenter.DefaultCenter.PostNotification (this, "KnightsNumberChanged");
	}
	public int getHeroCareerById(int id){
		// The career is the id divided by 100000 with integer division; for example, id 300123
		// gives 3. The five ids tested below are given fixed careers instead of that quotient.
		int career = (id) / (10*10*10*10*10);
		if (id == 10000001) {
			career = 0;
		} else if (id == 10000002) {
			career = 5;
		} else if (id == 10000003) {
			career = 4;
		} else if (id == 10000004) {
			career = 3;
		} else if (id == 10000005) {
			career = 1;
		}
		return career;
	}
	public void setHeroRebornOwned(int id, int lv, Number exp, int hashCode, string potionAdd, string name, 
		Number fightForce, int starNumUpgradeTimes = 0)
	{
		// Unlike setHeroOwned, no equipment slot records are created here, and no ownership flags
		// are set.
		int indexNeed = GetNewHeroIndex();
		GameDataEditor.GDEHeroData data = new GameDataEditor.GDEHeroData("hero"+indexNeed);
		data.id = id;
		data.state = 0;
		data.index = indexNeed;
		data.n_exp = exp.ConvertNumberToString(exp);
		data.lv = lv;
		data.name = name;
		data.n_fightForce = fightForce.ConvertNumberToString (fightForce);

		data.state = 0;
		data.hashCode = hashCode;
		data.starNumUpgradeTimes = starNumUpgradeTimes;

		// Each slot is reset only if the new record already links one; a slot that is null stays
		// null.
		if (data.equipedArmor != null) {
			data.equipedArmor.equipId = 0;
		}
		if (data.equipedMasterHand != null) {
			data.equipedMasterHand.equipId = 0;
		}
		if (data.equipedSlaveHand != null) {
			data.equipedSlaveHand.equipId = 0;
		}
		if (data.equipedStone1 != null) {
			data.equipedStone1.equipId = 0;
		}
		if (data.equipedStone2 != null) {
			data.equipedStone2.equipId = 0;
		}

		// potionAdd must hold at least five fields separated by '|', or the indexing below throws
		// IndexOutOfRangeException.
		string[] resultPotionAdd = potionAdd.Split (new Char[] { '|' });
		Number zeroNumber = Number.Zero;

		// Fields are read in the order hp, str, def, mp, mgDamage; for example, "10|20|5|0|3"
		// gives hp 10, str 20, def 5, mp 0 and mgDamage 3.
		data.n_hpPotionAdd = zeroNumber.ConvertNumberToString(new Number(resultPotionAdd [0]));
		data.n_strPotionAdd = zeroNumber.ConvertNumberToString(new Number(resultPotionAdd [1]));
		data.n_defPotionAdd = zeroNumber.ConvertNumberToString(new Number(resultPotionAdd [2]));
		data.n_mpPotionAdd = zeroNumber.ConvertNumberToString(new Number(resultPotionAdd [3]));
		data.n_mgDamagePotionAdd = zeroNumber.ConvertNumberToString(new Number(resultPotionAdd [4]));

		playerData.heroesOwned.Add(data);
		playerData.Set_heroesOwned();

		if (fightForce < new Number("1000000000")) { // 战斗力超过10亿，应该是算错可能BUG了数值，故舍弃掉这种不正确的结果
			addAchievementDataByType ("ownKnightFightForce", fightForce.ConvertNumberToInt (fightForce));
		}
			
		NotificationCenter.DefaultCenter.PostNotification (this, "KnightsNumberChanged");
	}
	public void Debug_Equips_Bug()
	{
		// Logs the armor slot of each hero whose hashCode equals this constant; other heroes are
		// skipped.
		foreach (GameDataEditor.GDEHeroData item in playerData.heroesOwned) {
			if (item.hashCode == -1393158758) {
				if (item.equipedArmor == null) {
					Debug.Log ("====================equipedArmor:null");
				} else {
					Debug.Log ("====================equipedArmor:" + item.equipedArmor.equipId);
				}
			}
		}
		// Invoke schedules this method again after half a second, so one call keeps it repeating
		// until it is cancelled or the object is destroyed.
		Invoke ("Debug_Equips_Bug", 0.5f);
	}
	/// <summary>
	/// 修复因为旧版本引起的Hero有值为0的Index值的问题
	/// </summary>
	public void fixHeroIndexBug(){
		// Calling GetNewHeroIndex while the current item still holds 0 is fine, because the search
		// only covers 1 to 199, and each new index is in use before the next item is checked.
		foreach (GameDataEditor.GDEHeroData item in playerData.heroesOwned) {
			if (item.index == 0) {
				item.index = GetNewHeroIndex ();
			}
		}
	}
	/// <summary>
	/// 修复因为旧版本引起的装备有值为0的Index值的问题
	/// </summary>
	public void fixEquipmentsIndexBug(){
		// Handheld
		foreach (GameDataEditor.GDEHandheldData item in playerData.handhelds) {
			// Every list keeps its own index range, so each one is renumbered with its own finder.
			if (item.index == 0) {
				item.index = GetNewHandheldIndex ();
			}
		}
		// Armor
		foreach (GameDataEditor.GDEArmorData item in playerData.armors) {
			if (item.index == 0) {
				item.index = GetNewArmorIndex ();
			}
		}
		// Stone
		foreach (GameDataEditor.GDEStoneData item in playerData.stones) {
			if (item.index == 0) {
				item.index = GetNewStoneIndex ();
			}
		}
		// Potion
		foreach (GameDataEditor.GDEPotionData item in playerData.potions) {
			if (item.index == 0) {
				item.index = GetNewPotionIndex ();
			}
		}

	}

	// avoid equipment index overflow
	public int GetNewHandheldIndex()
	{
		// Returns the smallest index from 1 to 199 that no handheld uses, by scanning the whole
		// list once for each candidate; for example, with 1, 2 and 4 in use it returns 3.
		bool hasExisted = false;
		for (int i = 1; i < 200; i++) {
			hasExisted = false;
			foreach (GameDataEditor.GDEHandheldData item in playerData.handhelds) {
				if (item.index == i) {
					hasExisted = true;
					break;
				}
			}
			if (hasExisted == false) {
				return i;
			}
		}
		// 0 is returned only when all 199 indexes are taken.
		return 0;
	}
	// avoid equipment index overflow
	public int GetNewArmorIndex()
	{
		// Same search as GetNewHandheldIndex, run on the armor list.
		bool hasExisted = false;
		for (int i = 1; i < 200; i++) {
			hasExisted = false;
			foreach (GameDataEditor.GDEArmorData item in playerData.armors) {
				if (item.index == i) {
					hasExisted = true;
					break;
				}
			}
			if (hasExisted == false) {
				return i;
			}
		}
		return 0;
	}
	// avoid equipment index overflow
	public int GetNewStoneIndex()
	{
		// Same search as GetNewHandheldIndex, run on the stone list.
		bool hasExisted = false;
		for (int i = 1; i < 200; i++) {
			hasExisted = false;
			foreach (GameDataEditor.GDEStoneData item in playerData.stones) {
				if (item.index == i) {
					hasExisted = true;
					break;
				}
			}
			if (hasExisted == false) {
				return i;
			}
		}
		return 0;
	}
	// avoid equipment index overflow
	public int GetNewPotionIndex()
	{
		// Same search as GetNewHandheldIndex, run on the potion list.
		bool hasExisted = false;
		for (int i = 1; i < 200; i++) {
			hasExisted = false;
			foreach (GameDataEditor.GDEPotionData item in playerData.potions) {
				if (item.index == i) {
					hasExisted = true;
					break;
				}
			}
			if (hasExisted == false) {
				return i;
			}
		}
		return 0;
	}
	// avoid equipment index overflow
	public int GetNewHeroIndex()
	{
		// Same search as GetNewHandheldIndex, run on the owned heroes; 0 is left as the marker
		// that team slots treat as empty.
		bool hasExisted = false;
		for (int i = 1; i < 200; i++) {
			hasExisted = false;
			foreach (GameDataEditor.GDEHeroData item in playerData.heroesOwned) {
				if (item.index == i) {
					hasExisted = true;
					break;
				}
			}
			if (hasExisted == false) {
				return i;
			}
		}
		return 0;
	}

	public Number getKnightPower(Number HP, Number STR, Number MGDamage, Number MP, int Lv)
	{
		// STR is weighted double, MGDamage half, and the total is divided by 10 and then scaled by
		// level; for example, HP 100, STR 50, MGDamage 20, MP 30 at Lv 2 gives
		// (100+100+10+30)/10×2 = 48.
		Number power = (HP+STR*2f+ MGDamage /2f + MP) / 10f * Lv;
		return power;
	}
	public int getEquipPower(int HP, int STR, int MGDamage, int MP, int Lv)
	{
		// Integer arithmetic, so MGDamage/2 rounds down and there is no divide by 10; for example,
		// HP 10, STR 5, MGDamage 3, MP 0 at Lv 2 gives (10+10+1+0)×2 = 42.
		int power = (HP+2*STR+ MGDamage /2 + MP) * Lv;
		return power;
	}

	/// <summary>
	/// Gets the players hero team fighting force.
	/// </summary>
	/// <returns>The players hero team fighting force.</returns>
	public Number GetHeroTeamFightForce() {
		Number result = Number.Zero;
		// heroesTeam holds hero indexes, not list positions; a 0 entry is an empty team slot and
		// adds nothing, so an empty team sums to zero.
		for (int i = 0; i < playerData.heroesTeam.Count; i++) {
			int indexNeed = playerData.heroesTeam [i];
			if (indexNeed != 0) {
				Number resultForce = getHeroWithEquipFightForce(indexNeed);
				result += resultForce;
			}
		}
		return result;
	}
}
