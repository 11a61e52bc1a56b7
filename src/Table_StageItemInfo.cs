/// <summary>
/// Stage item row; unlike the other tables, priceType here is a plain int.
/// </summary>
public class Table_StageItemInfo
{
    public int itemNo;
    public string name;
    public string uiImage;
    public string desc;
    public int priceType;
    public int price;
}
