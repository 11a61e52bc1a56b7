/// <summary>
/// The shop's tabs; the value is also the tab index the shop keeps.
/// </summary>
public enum Inventory_Tab
{
    Tab_Player = 0,
    tab_Rope = 1,
}
