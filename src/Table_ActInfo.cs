/*
 * Table row linking one act number to a list of stage numbers.
 */
using System.Collections.Generic;

public class Table_ActInfo
{
    public int no;
    public List<int> stageNo;
}
