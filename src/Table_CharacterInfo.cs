/// <summary>
/// Character row: rope number, grade, unlock stage, price kind, price and sort order.
/// </summary>
public class Table_CharacterInfo
{
    public int no;
    public string name;
    public int grade;
    public int ropeNo;
    public int isStageReward;
    public int unlockStageNo;
    public PriceType priceType;
    public int price;
    public int sortOrder;
}
