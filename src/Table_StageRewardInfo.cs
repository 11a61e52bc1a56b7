/// <summary>
/// Reward row tying a stage progress count to an item type and number.
/// </summary>
public class Table_StageRewardInfo
{
    public int no;
    public int stageProgressCount;
    public ItemType itemType;
    public int itemNo;
}
