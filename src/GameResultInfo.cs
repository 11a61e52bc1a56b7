/// <summary>
/// Holds a result as public fields: clear flags, reward gold, item and progress values; Clear sets
/// every field back to false, zero or ItemType.none.
/// </summary>
public class GameResultInfo
{
	public void Clear()
	{
		clear = false;
		actClear = false;
		rewardGold = 0;
		rewardItemType = ItemType.none;
		rewardItemNo = 0;
		rewardProgressCurrent = 0f;
		rewardProgressAdd = 0f;
		rewardComplete = false;
		isFirstStage = false;
		missStuff = false;
	}

	public bool clear;

	public bool actClear;

	public int rewardGold;

	public ItemType rewardItemType;

	public int rewardItemNo;

	public float rewardProgressCurrent;

	public float rewardProgressAdd;

	public bool rewardComplete;

	public bool isFirstStage;

	public bool missStuff;
}
