/// <summary>
/// Same fields as Table_CharacterInfo, without ropeNo or sortOrder.
/// </summary>
public class Table_RopeInfo
{
    public int no;
    public string name;
    public int grade;
    public int isStageReward;
    public int unlockStageNo;
    public PriceType priceType;
    public int price;
}
