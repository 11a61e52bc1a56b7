using System;
using System.Collections.Generic;

public class TableManager : Singleton<TableManager>
{
	/// <summary>
	/// The finish callback marks when loading is done, so the tables should not be read before it
	/// runs.
	/// </summary>
	public void LoadGameTable(Action finish)
	{
	}

	private void LoadCharacterInfo()
	{
	}

	public Table_CharacterInfo GetCharacterInfo(int no)
	{
		return null;
	}

	private void LoadStageRewardInfo()
	{
	}

	public Table_StageRewardInfo GetStageRewardInfo(int index)
	{
		return null;
	}

	public List<int> GetStageRewardList(int startStageNo, int count)
	{
		return null;
	}

	private void LoadStuffInvenList()
	{
	}

	public int GetStuffInvenCount()
	{
		return 0;
	}

	public Table_StuffInvenInfo GetStuffInvenInfo(int no)
	{
		return null;
	}

	public int GetStuffStartActNo()
	{
		return 0;
	}

	public Dictionary<int, Table_CharacterInfo> characterList;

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
