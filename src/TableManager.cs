using System;
using System.Collections.Generic;
using UnityEngine;

public class TableManager : Singleton<TableManager>
{
	/// <summary>
	/// The finish callback marks when loading is done, so the tables should not be read before it
	/// runs.
	/// </summary>
	public void LoadGameTable(Action finish)
	{
		LoadFinish = finish;
		loadList = new List<Action> { LoadCharacterInfo, LoadRopeInfo, LoadStageRewardInfo, LoadStuffInvenList };
		loadCount = 0;
		foreach (Action load in loadList)
		{
			load();
			loadCount++;
		}
		if (loadCount == loadList.Count && LoadFinish != null)
			LoadFinish();
	}

	/// <summary>
	/// The rows of Resources/Tables/{name} (a CSV file), without the header line, split into fields.
	/// </summary>
	private static List<string[]> ReadTable(string name)
	{
		List<string[]> rows = new List<string[]>();
		string[] lines = Resources.Load<TextAsset>("Tables/" + name).text.Split('\n');
		for (int i = 1; i < lines.Length; i++)
		{
			string line = lines[i].Trim();
			if (line.Length > 0)
				rows.Add(line.Split(','));
		}
		return rows;
	}

	/// <summary>
	/// A list field holds its numbers separated by '|'.
	/// </summary>
	private static List<int> ToIntList(string field)
	{
		List<int> list = new List<int>();
		foreach (string value in field.Split('|'))
			list.Add(int.Parse(value));
		return list;
	}

	private void LoadCharacterInfo()
	{
		characterList = new Dictionary<int, Table_CharacterInfo>();
		foreach (string[] f in ReadTable("Character"))
		{
			Table_CharacterInfo info = new Table_CharacterInfo { no = int.Parse(f[0]), name = f[1], grade = int.Parse(f[2]), ropeNo = int.Parse(f[3]),
				isStageReward = int.Parse(f[4]), unlockStageNo = int.Parse(f[5]), priceType = (PriceType)int.Parse(f[6]), price = int.Parse(f[7]), sortOrder = int.Parse(f[8]) };
			characterList[info.no] = info;
		}
	}

	public Table_CharacterInfo GetCharacterInfo(int no)
	{
		Table_CharacterInfo info;
		return characterList.TryGetValue(no, out info) ? info : null;
	}

	/// <summary>
	/// A new list in table order (by number) each call, so a caller may sort it.
	/// </summary>
	public List<Table_CharacterInfo> GetCharacterList()
	{
		return new List<Table_CharacterInfo>(characterList.Values);
	}

	private void LoadRopeInfo()
	{
		ropeList = new Dictionary<int, Table_RopeInfo>();
		foreach (string[] f in ReadTable("Rope"))
		{
			Table_RopeInfo info = new Table_RopeInfo { no = int.Parse(f[0]), name = f[1], grade = int.Parse(f[2]),
				isStageReward = int.Parse(f[3]), unlockStageNo = int.Parse(f[4]), priceType = (PriceType)int.Parse(f[5]), price = int.Parse(f[6]) };
			ropeList[info.no] = info;
		}
	}

	public Table_RopeInfo GetRopeInfo(int no)
	{
		Table_RopeInfo info;
		return ropeList.TryGetValue(no, out info) ? info : null;
	}

	public List<Table_RopeInfo> GetRopeList()
	{
		return new List<Table_RopeInfo>(ropeList.Values);
	}

	private void LoadStageRewardInfo()
	{
		stageRewardList = new List<Table_StageRewardInfo>();
		foreach (string[] f in ReadTable("StageReward"))
			stageRewardList.Add(new Table_StageRewardInfo { no = int.Parse(f[0]), stageProgressCount = int.Parse(f[1]), itemType = (ItemType)int.Parse(f[2]), itemNo = int.Parse(f[3]) });
	}

	public Table_StageRewardInfo GetStageRewardInfo(int index)
	{
		if (index < 0 || index >= stageRewardList.Count)
			return null;
		return stageRewardList[index];
	}

	/// <summary>
	/// The first count stage numbers from startStageNo on where a reward falls: reward i falls
	/// stageProgressCount stages after reward i-1 (the first after stage 0), and after the last row
	/// rewards keep coming every last row's stageProgressCount stages.
	/// </summary>
	public List<int> GetStageRewardList(int startStageNo, int count)
	{
		List<int> list = new List<int>();
		int stageNo = 0;
		for (int i = 0; list.Count < count; i++)
		{
			stageNo += stageRewardList[Math.Min(i, stageRewardList.Count - 1)].stageProgressCount;
			if (stageNo >= startStageNo)
				list.Add(stageNo);
		}
		return list;
	}

	private void LoadStuffInvenList()
	{
		stuffInvenList = new Dictionary<int, Table_StuffInvenInfo>();
		foreach (string[] f in ReadTable("StuffInven"))
		{
			Table_StuffInvenInfo info = new Table_StuffInvenInfo { no = int.Parse(f[0]), name = f[1], actNo = int.Parse(f[2]),
				items = ToIntList(f[3]), stageNo = ToIntList(f[4]), rewardGold = int.Parse(f[5]) };
			stuffInvenList[info.no] = info;
		}
	}

	public int GetStuffInvenCount()
	{
		return stuffInvenList.Count;
	}

	public Table_StuffInvenInfo GetStuffInvenInfo(int no)
	{
		Table_StuffInvenInfo info;
		return stuffInvenList.TryGetValue(no, out info) ? info : null;
	}

	/// <summary>
	/// The lowest act that has a stuff set.
	/// </summary>
	public int GetStuffStartActNo()
	{
		int actNo = int.MaxValue;
		foreach (Table_StuffInvenInfo info in stuffInvenList.Values)
			actNo = Math.Min(actNo, info.actNo);
		return actNo;
	}

	public Dictionary<int, Table_CharacterInfo> characterList;

	public Dictionary<int, Table_RopeInfo> ropeList;

	/// <summary>
	/// This is a List, so rewards are reached by index, while the other tables are dictionaries
	/// keyed by number.
	/// </summary>
	public List<Table_StageRewardInfo> stageRewardList;

	public Dictionary<int, Table_StuffInvenInfo> stuffInvenList;

	public Dictionary<int, Table_StageItemInfo> stageItemList;

	private List<Action> loadList;

	private int loadCount;

	private Action LoadFinish;
}
