/*
 * Keeps a ranked list of NPC combat scores and places the player's score among them. The list
 * comes from a bundled comma-separated resource on first run (readResouseFightRank) or from a text
 * file in the persistent data path (DecryptAndDeserialize). When a saved file is loaded after one
 * or more elapsed periods, NPC scores grow, the array is re-sorted and saved, and the player's
 * rank is rechecked. Score gains from heroes, weapons and maps go through updataPlayerFightRank,
 * which can move the player up past NPCs, and returnFightRankList builds the view around the
 * player's rank. Player state lives in PlayerStoreData.Instance, and this class is reached through
 * its lazily created singleton.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Reflection;
using System.Linq;
using VelteLix;

public class FightRankDataManager
{
	/// <summary>
	/// NPC entries, in descending score order once an update has sorted them; index i is read as
	/// rank i+1 by the rank checks and the view building below. Both loaders replace it with a new
	/// array.
	/// </summary>
	public FightRankData[] fightRankList;
	public Dictionary<int, FightRankData> FightRankDataSet;
	/// <summary>
	/// Holds 0 to currentNPCCount-1. getListItems copies it to split the NPCs into groups, so a
	/// loader must fill it before resetNPCScroe runs.
	/// </summary>
	List<int> fightRankListIndex;//NPC列表下标
	List<int> buTiSheng;//布提升
	List<int> tiShengYiBan;//提升一半
	List<int> tiSheng;//提升
	/// <summary>
	/// Multiplies full growth in resetNPCScroe. checkUpdate sets it to the number of elapsed
	/// periods, and otherwise it keeps its last value.
	/// </summary>
	int beishuValue = 1;
	/// <summary>
	/// Equals the number of "\r\n"-separated lines in the loaded text, so every line, the last one
	/// included, must hold all its comma-separated fields or int.Parse throws.
	/// </summary>
	public int currentNPCCount = 0;
	public bool isFinishBattleScene = false;
	public FightRankData[] fightRankDataList;
	public bool selectHeroFinish = false;
	// 一个随机数生成器给所有 NPC 用，连续新建的时间种子会相同
	System.Random random = new System.Random();

	private static FightRankDataManager _instance = null;
	/// <summary>
	/// Created on first access and shared by every caller afterwards; nothing resets it.
	/// </summary>
	public static FightRankDataManager Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new FightRankDataManager();
			}
			return _instance;
		}
	}

	/// <summary>
	/// First-run load: only three columns are read, so the third column seeds both score and
	/// initScore. The file it saves then carries four columns for DecryptAndDeserialize.
	/// </summary>
	public void readResouseFightRank()
	{
		TextAsset data = (TextAsset)SceneTools.LoadResources("config/fightRankData/fightRank");
		string textData = data.text;
		string[] fightRankValues = null;
		string[] fightRankDatas = null;
		FightRankData fightRank = null;
		fightRankValues = textData.Split(new string[] {"\r\n"},StringSplitOptions.None);

		if(fightRankValues != null){
			fightRankListIndex = new List<int>();
			currentNPCCount = fightRankValues.Length;
			fightRankList = new FightRankData[currentNPCCount];
			for (int i=0; i<currentNPCCount; i++)
			{
				fightRankDatas = fightRankValues[i].Split(',');
				fightRank = new FightRankData();
				fightRank.rank = int.Parse(fightRankDatas[0]);
				fightRank.name = fightRankDatas[1];
				fightRank.score = int.Parse(fightRankDatas[2]);
				fightRank.initScore = int.Parse(fightRankDatas[2]);
				fightRankList[i] = fightRank;//把得到的数据增加到数据集合里
				fightRankListIndex.Add(i);
			}
		}
		// The player record must be set up before unLockHeroScore, because updataPlayerFightRank
		// returns early until initFightRank is true.
		initPlayerFightRank();
		SaveFightRankToXml(fightRankList);
		//排行榜数据配置完成后开放
		unLockHeroScore(1);
	}

	private void initPlayerFightRank()
	{
		FightRankData fightRank = new FightRankData();
		// The player starts one place below every NPC with score 9000. With 100 NPCs the rank is
		// 101, which checkPlayerFightRank skips until updataPlayerFightRank moves it up.
		fightRank.rank = currentNPCCount + 1;
		fightRank.name = StaticGameScripts.GetSceneScript("RankingPanel").GetScript("FightRankName");
		fightRank.score = 9000;
		fightRank.initScore = 9000;
		PlayerStoreData.Instance.playerFightRank = fightRank;
		PlayerStoreData.Instance.initFightRank = true;
		PlayerStoreData.Instance.playerLastFightRank = currentNPCCount + 1;
		// Starting point for the periods counted by checkUpdate.
		PlayerStoreData.Instance.updateFightRankTime = TimeUtil.currentTimeMillis();
		PlayerStoreData.Instance.SaveData();
	}

	/// <summary>
	/// Reloads the file written by SaveFightRankToXml. The bytes are read whole and decoded as
	/// UTF-8 text with four columns per line, the fourth restoring initScore.
	/// </summary>
	public void DecryptAndDeserialize(String readPath)
	{
		String readData = string.Empty;
		string[] fightRankValues = null;
		string[] fightRankDatas = null;
		FightRankData fightRank = null;
		FileStream fs = null;
		try
		{
			using (fs = new FileStream(readPath, FileMode.Open))
			{
				byte[] result = new byte[] { };
				var bReader = new BinaryReader(fs);
				bReader.BaseStream.Seek(0, SeekOrigin.Begin);
				result = bReader.ReadBytes((int)bReader.BaseStream.Length);
				readData = Encoding.UTF8.GetString(result, 0, result.Length);
				fightRankValues = readData.Split(new string[] {"\r\n"},StringSplitOptions.None);

				if(fightRankValues != null){
					fightRankListIndex = new List<int>();
					currentNPCCount = fightRankValues.Length;
					fightRankList = new FightRankData[currentNPCCount];
					for (int i=0; i<currentNPCCount; i++)
					{
						fightRankDatas = fightRankValues[i].Split(',');
						fightRank = new FightRankData();
						fightRank.rank = int.Parse(fightRankDatas[0]);
						fightRank.name = fightRankDatas[1];
						fightRank.score = int.Parse(fightRankDatas[2]);
						fightRank.initScore = int.Parse(fightRankDatas[3]);
						fightRankList[i] = fightRank;//把得到的数据增加到数据集合里
						fightRankListIndex.Add(i);
					}
				}


			}
			// NPC scores grow only when at least one full period has passed since the stored
			// update time.
			if(checkUpdate()){
				resetNPCScroe();
			}
		}
		catch (System.Exception e)
		{
			// A missing file or a bad field is only logged. If parsing fails midway, fightRankList
			// keeps null slots after the last parsed line and no growth is applied.
			Debug.Log(e.Message+"\n"+e.StackTrace);
		}
		finally
		{
			try
			{
				if (null != fs)
					fs.Close();
			}
			catch(System.Exception e)
			{
				Debug.Log(e.Message+"\n"+e.StackTrace);
				
			}
		}
	}

	private bool checkUpdate(){
		bool isupdate = false;
		long currentTime = TimeUtil.currentTimeMillis ();
		long timeRang = currentTime - PlayerStoreData.Instance.updateFightRankTime;
		// Integer division counts whole periods only: 2.5 periods gives 2. Anything under one
		// period, or a negative difference, leaves beishuValue unchanged and returns false.
		int beishu = (int)(timeRang / GameConstants.halfHourMills);
		if(beishu > 0){
			beishuValue = beishu;
			isupdate = true;
		}
		return isupdate;
	}

	/// <summary>
	/// Writes the text as UTF-8 bytes. FileMode.Create truncates an existing file, so the previous
	/// contents are replaced.
	/// </summary>
	public void DecryptAndAttributes(string writePath,string writeData){
		FileStream fs=new FileStream(writePath,FileMode.Create);
		//开始写入
		byte[] data = Encoding.UTF8.GetBytes(writeData);
		fs.Write(data,0,data.Length);
		//清空缓冲区、关闭流
		fs.Flush();
		fs.Close();
	}
	
	/// <summary>
	/// Writes currentNPCCount entries as rank,name,score,initScore joined by "\r\n", with none
	/// after the last, so a reload splits back into exactly currentNPCCount lines. The return value
	/// is always true.
	/// </summary>
	public bool SaveFightRankToXml(FightRankData[] fightRankStaticDataSet)
	{
		CommonFunction.deleteAppointFile(FightRankFliePath);
		StringBuilder builder = new StringBuilder();
		for(int i=0,l=currentNPCCount-1; i<=l; i++)
		{
			builder.Append(fightRankStaticDataSet[i].rank);
			builder.Append(",");
			builder.Append(fightRankStaticDataSet[i].name);
			builder.Append(",");
			builder.Append(fightRankStaticDataSet[i].score);
			builder.Append(",");
			builder.Append(fightRankStaticDataSet[i].initScore);
			if(i != l){
				builder.Append("\r\n");
			}
		}
		DecryptAndAttributes(FightRankFliePath,builder.ToString());
		return true;
	}
	
	private string FightRankFliePath
	{
		get 
		{
			return Application.persistentDataPath + "/FightRankData.txt";
		}
	}

	/// <summary>
	/// Order matters. Scores grow first, then the NPC behind the player may get a boost. The array
	/// is then sorted so that index matches rank, and only after that is it saved and the player's
	/// rank rechecked against the sorted order.
	/// </summary>
	private void resetNPCScroe(){
		getListItems(fightRankListIndex);

		//控制在20倍。20倍+不增加分数。
		int len = tiShengYiBan.Count;
		int deY = 0;

		for(int j=0;j<len;j++){
			// Half growth, not scaled by beishuValue. Example: initScore 100, score 1900 and
			// factor 0.1 give 190/2 = 95, so the score becomes 1995 with ratio 19 and is not
			// clamped. The cap uses integer division and needs a nonzero initScore.
			deY = upLevelGS(fightRankList[tiShengYiBan[j]].score,fightRankList[tiShengYiBan[j]].initScore)/2;
			fightRankList[tiShengYiBan[j]].score = (fightRankList[tiShengYiBan[j]].score + deY);
			if(fightRankList[tiShengYiBan[j]].score/fightRankList[tiShengYiBan[j]].initScore >= 20)
				fightRankList[tiShengYiBan[j]].score = fightRankList[tiShengYiBan[j]].initScore*20;
		}

		len = tiSheng.Count;
		for(int j=0;j<len;j++){
			deY = upLevelGS(fightRankList[tiSheng[j]].score,fightRankList[tiSheng[j]].initScore);
			// Full growth times the period count. Example: score 500, initScore 100 and factor 0.2
			// give (20-5)*0.2*500 = 1500. With beishuValue 2 the score becomes 3500, ratio 35, so
			// it is clamped to 2000.
			fightRankList[tiSheng[j]].score = fightRankList[tiSheng[j]].score + deY*beishuValue;
			if(fightRankList[tiSheng[j]].score/fightRankList[tiSheng[j]].initScore >= 20)
				fightRankList[tiSheng[j]].score = fightRankList[tiSheng[j]].initScore*20;
		}

		// Applies only when the player's last recorded rank is 2 to 50 and the current rank number
		// is smaller. maxIndex and minIndex differ by one, so upLevelGSBuff runs once, for index
		// rank-1, the NPC listed just behind the player; rank 5 gives index 4.
		if(PlayerStoreData.Instance.playerLastFightRank <= 50 && PlayerStoreData.Instance.playerLastFightRank > 1){
			int changeRand = 0;
			changeRand = PlayerStoreData.Instance.playerLastFightRank - PlayerStoreData.Instance.playerFightRank.rank;

			if(changeRand>0){
				int maxIndex = PlayerStoreData.Instance.playerFightRank.rank - 1;
				int minIndex = PlayerStoreData.Instance.playerFightRank.rank - 2;
				if(maxIndex >= minIndex){
					for(int h = maxIndex; h > minIndex; h--){
						upLevelGSBuff(h);
					}
				}
			}
		}
		sortByScore(fightRankList,"score");
		PlayerStoreData.Instance.updateFightRankTime = TimeUtil.currentTimeMillis ();
		SaveFightRankToXml(fightRankList);
		checkPlayerFightRank();
	}

	private void getListItems(List<int> list)
	{
		// Group size is 10% of the list by integer division. 25 NPCs give 2 per group, and fewer
		// than 10 give 0, leaving every index in tiSheng.
		int len = list.Count*10/100;
		List<int> copyList = new List<int>(list);
		List<int> getItemsList = new List<int>();
		for(int i = 0; i < len; i++)
		{
			if(copyList.Count > 0){
				// Picks without replacement from the copy, so the three lists never share an index
				// and together cover the input.
				int index = random.Next(0, copyList.Count);
				getItemsList.Add(copyList[index]);
				copyList.RemoveAt(index);
			}else{
				break;
			}
		}
		// resetNPCScroe only changes the tiShengYiBan and tiSheng entries, so the NPCs in
		// buTiSheng keep their scores.
		buTiSheng = new List<int>(getItemsList);

		//获取提升1/2
		getItemsList = new List<int>();
		for(int i = 0; i < len; i++)
		{
			if(copyList.Count > 0){
				int index = random.Next(0, copyList.Count);
				getItemsList.Add(copyList[index]);
				copyList.RemoveAt(index);
			}else{
				break;
			}
		}
		tiShengYiBan = new List<int>(getItemsList);
		tiSheng = new List<int>(copyList);
	}

	/// <summary>
	/// Growth shrinks as the score nears 20 times initScore and stops at that ratio. The ratio uses
	/// integer division, so 1999/100 counts as 19. initScore must be nonzero.
	/// </summary>
	private int upLevelGS(int currentScore,int initScore)
	{
		if(currentScore/initScore >= 20)
			return 0;

		float[] arr = new float[]{0.1f, 0.2f};
		int index = random.Next(0, arr.Length);
		float value = arr[index];
		// Example: score 500, initScore 100 (ratio 5) and factor 0.1 give (20-5)*0.1*500 = 750.
		// The float result is truncated toward zero, and negative results become 0.
		int deYu = (int)((20 - currentScore/initScore) * value * currentScore);
		if(deYu < 0)
			deYu = 0;
		return deYu;
	}

	/// <summary>
	/// Moves the NPC at targetNPCIndex toward the player's score by a random 1% to 9% of the gap.
	/// It only ever raises the score.
	/// </summary>
	private void upLevelGSBuff(int targetNPCIndex)
	{
		if(targetNPCIndex < 0)
			return;
		float[] arr = new float[]{0.01f, 0.02f, 0.03f, 0.04f, 0.05f, 0.06f, 0.07f, 0.08f, 0.09f};
		int index = 0;
		float value = 0.01f;
		FightRankData playerRankData = PlayerStoreData.Instance.playerFightRank;
		if(playerRankData == null)
			return;
		index = random.Next(0, arr.Length);
		value = arr[index];
		// Adding 0.8 before truncation lets a small positive gap still count: a gap of 10 at 3%
		// gives 0.3+0.8 = 1.1, so 1 point, and a gap of 1000 gives 30. An NPC already ahead yields
		// 0 or less and is left unchanged.
		int deYu = (int)((playerRankData.score-fightRankList[targetNPCIndex].score) * value + 0.8);
		if(deYu > 0)
			fightRankList[targetNPCIndex].score = fightRankList[targetNPCIndex].score + deYu;

	}

	/// <summary>
	/// key must name a field of FightRankData, since BindingFlags.GetField reads fields and not
	/// properties. The boxed values are sorted ascending together with the entries, then the array
	/// is reversed into descending order. Array.Sort is not stable, so entries with equal scores
	/// may change order.
	/// </summary>
	private void sortByScore(FightRankData[] list,string key) {
		int len = list.Length;
		Type type = typeof(FightRankData);
		object[] keyObj = new object[len];
		for (int i = 0; i < len; i++) {
			keyObj[i] = type.InvokeMember(key, BindingFlags.GetField, null, list[i], null);
		}
		Array.Sort(keyObj, list);
		Array.Reverse(list);
	}

	private void checkPlayerFightRank(){
		FightRankData playerData = PlayerStoreData.Instance.playerFightRank;
		if(playerData == null)
			return;
		// A rank beyond the NPC count, such as the starting rank, is left as it is.
		if(playerData != null && playerData.rank > currentNPCCount){
			return;
		}
		int count_start = playerData.rank;
		// Scans from the player's own slot downward for the first NPC the player meets or beats
		// and takes that NPC's place, so the player can only drop here. Example: rank 3, NPC
		// scores 900, 800 and 700 at indexes 2 to 4, and player score 750 give rank 5. If no NPC
		// matches, nothing changes and nothing is saved.
		for(int i=currentNPCCount-1,j=count_start-1; j<=i; j++)
		{
			if(playerData.score >= fightRankList[j].score)
			{
				playerData.rank = j+1;
				PlayerStoreData.Instance.playerLastFightRank = playerData.rank;
				PlayerStoreData.Instance.playerFightRank = playerData;
				PlayerStoreData.Instance.SaveData();
				break;
			}
		}
	}

	public void unLockHeroScore(int heroID)
	{
		// The lookup key is the hero ID as a string, and the entry's value is added to the
		// player's score.
		FightForceXMLBean data = (FightForceXMLBean)GameData.FightForceXMLMap.get (string.Empty + heroID);
		if (data!=null)
		{
			updataPlayerFightRank (data.value);
		}
	}

	public void buyOrLevelWeapon(int weaponID,int level)
	{
		FightForceXMLBean data = (FightForceXMLBean)GameData.FightForceXMLMap.get ("Power");
		int levelData = 1;//强化等级数据。
		if(data != null){
			Dictionary<int,WaveLevelInfoClean> waveSetClean = StaticGameData.WaveLevelInfoDatas;
			if(waveSetClean != null)
			{
				// weaponID must be a key of the dictionary, or the indexer throws
				// KeyNotFoundException. level is 1-based and indexes powerClean at level-1.
				WaveLevelInfoClean waveClean = waveSetClean[weaponID];
				if(waveClean != null)
				{
					levelData = waveClean.powerClean[level - 1];
					updataPlayerFightRank(levelData * data.value);
				}
			}
		}
	}

	public void finishMapScore(int mapID)
	{
		isFinishBattleScene = false;
		// Map keys are "Map" followed by the map ID; a missing entry adds nothing.
		FightForceXMLBean data = (FightForceXMLBean)GameData.FightForceXMLMap.get("Map" + mapID);
		if(data != null){
			updataPlayerFightRank(data.value);
		}
	}

	/// <summary>
	/// Each guard returns before the score changes: map 6601, a hero not yet selected,
	/// GameData.isGuid set, an uninitialized rank record, or a null player record.
	/// </summary>
	private void updataPlayerFightRank(int scoreUp){

		if(GlobalPlayerInfo.instance.currentMapID == 6601){
			return;
		}

		if(!selectHeroFinish){
			return;
		}
		if(GameData.isGuid)
		{
			return;
		}

		if(!PlayerStoreData.Instance.initFightRank){
			return;
		}

		bool changeNPCRank = false;
		if(PlayerStoreData.Instance.playerFightRank == null){
			return;
		}
		int lastScore = PlayerStoreData.Instance.playerFightRank.score;
		// The score is saved before the rank is recomputed, so the gain persists even when the
		// rank does not change.
		PlayerStoreData.Instance.playerFightRank.score += scoreUp;//增加玩家战斗力
		PlayerStoreData.Instance.SaveData();

		FightRankData self = PlayerStoreData.Instance.playerFightRank;

		FightRankData singleNPCData = null;
		int lastRank = self.rank;
		int lastScoreSelf = self.score;
		int beishu = 0;
		// Matching or beating the top NPC gives rank 1 directly, with beishu counting the places
		// gained. A player already at rank 1 who is below the top NPC keeps rank 1, because the
		// loop below starts at index -1 and visits nothing.
		if(lastScoreSelf >= fightRankList[0].score){//第一名肯定不会变化
			self.rank = 1;
			if(lastRank != self.rank){
				changeNPCRank = true;
				beishu = lastRank - self.rank;
			}
			PlayerStoreData.Instance.playerFightRank = self;
		}else{
			// Walks upward from the NPC just above the player (index lastRank-2) to index 0.
			// Index i holds rank i+1, so the first NPC that still outscores the player puts the
			// player at i+2. Example: lastRank 10, passing indexes 8 and 7 but not 6, gives rank 8
			// and beishu 2.
			for(int i=lastRank-2,j=0; i>=j; i--)
			{
				if(lastScoreSelf < fightRankList[i].score)
				{
					self.rank = i+2;
					if(lastRank != self.rank){
						changeNPCRank = true;
						beishu = lastRank - self.rank;
					}
					PlayerStoreData.Instance.playerFightRank = self;
					break;
				}
			}
		}
		PlayerStoreData.Instance.SaveData();

		if(changeNPCRank){
			// The NPC now at index rank-1 is the one the player displaced from the new rank; a
			// climb from 10 to 8 picks index 7.
			singleNPCData = fightRankList[PlayerStoreData.Instance.playerFightRank.rank - 1];
		}
		// lastScore is the score before this gain.
		FightRankModule.instance.initRankData(changeNPCRank,beishu,singleNPCData,lastScore);
	}

	/// <summary>
	/// Rank 1 shows the player, then 10 NPCs as ranks 2 to 11. Ranks 2 to 20 show every NPC above
	/// the player, the player, then the next 10. Beyond 20 it shows the top 10, the 10 NPCs just
	/// above, the player, and up to 10 after; rank 30 gives indexes 0-9, 19-28, the player, then
	/// 29-38. Only that last branch clamps to currentNPCCount; the others need entries up to index
	/// rank+8.
	/// </summary>
	public System.Collections.Generic.List<FightRankData> returnFightRankList()
	{
		List<FightRankData> fightRankNowList = new List<FightRankData>();
		FightRankData playerData = PlayerStoreData.Instance.playerFightRank;
		if(playerData == null)
			return fightRankNowList;
		int myRank = playerData.rank;
		int countStart = 0;
		int countEnd = 0;
		if(myRank<=20)
		{
			if(myRank == 1){
				fightRankNowList.Add(playerData);
				fightRankNowList = addNPCToFightRank(0,10,fightRankNowList,true);
			}else{
				fightRankNowList = addNPCToFightRank(0,myRank-1,fightRankNowList);
				fightRankNowList.Add(playerData);
				countStart = (myRank-1);
				countEnd = (myRank+9);
				fightRankNowList = addNPCToFightRank(countStart,countEnd,fightRankNowList,true);
			}
			
		}else
		{
			fightRankNowList = addNPCToFightRank(0,10,fightRankNowList);
			countStart = (myRank - 11);
			countEnd = (myRank - 1);
			fightRankNowList = addNPCToFightRank(countStart,countEnd,fightRankNowList);
			fightRankNowList.Add(playerData);
			countStart = (myRank-1);
			if(countStart < currentNPCCount){
				countEnd = (myRank+9);
				if(countEnd > currentNPCCount){
					countEnd = currentNPCCount;
				}
				fightRankNowList = addNPCToFightRank(countStart,countEnd,fightRankNowList,true);
			}
			
		}
		return fightRankNowList;
	}

	/// <summary>
	/// countEnd is exclusive. This writes rank into the shared entries of fightRankList, so the
	/// next save stores these numbers. Entries after the player get i+2 because the player holds
	/// the rank above them.
	/// </summary>
	private System.Collections.Generic.List<FightRankData> addNPCToFightRank(int countStart,int countEnd,
	                                                                         List<FightRankData> fightRank,bool isBackNPC = false)
	{
		int countAdd = 1;
		if(isBackNPC){
			countAdd = 2;
		}
		for(int i=countStart; i<countEnd; i++)
		{
			fightRankList[i].rank = i + countAdd;
			fightRank.Add(fightRankList[i]);
		}
		return fightRank;
	}
	
}
