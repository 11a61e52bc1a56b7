/*
 * Row grouping item and stage numbers under an act, with a gold reward.
 */
using System.Collections.Generic;

public class Table_StuffInvenInfo
{
    public int no;
    public string name;
    public int actNo;
    public List<int> items;
    public List<int> stageNo;
    public int rewardGold;
}
