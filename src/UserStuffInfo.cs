using System;

/// <summary>
/// One found stuff: its number, and whether the player has looked at it in the stuff inventory.
/// </summary>
[Serializable]
public class UserStuffInfo
{
    public int no;
    public bool check;
}
