using System;
using System.Collections.Generic;

/// <summary>
/// The player's progress, saved as "user_info_1". A new one holds the first-launch defaults:
/// stage 1, no gold, character 0 and web 0 owned and selected.
/// </summary>
[Serializable]
public class UserData
{
    public int PlayStage = 1;
    public int StageLoop;
    public int Gold;
    public int Key;
    public int SelectCharacter;
    public int SelectWeb;
    public int StageRewardIndex;
    public int StageRewardStep;
    public int RemainImmortal;
    public List<int> UnlockCharacterNos = new List<int> { 0 };
    public List<int> TryOnCharacterNos = new List<int>();
    public List<int> UnlockWebNos = new List<int> { 0 };
    public List<int> AcquireStuffAct = new List<int>();
    /// <summary>
    /// Stuff numbers found so far, as a set; StuffInfos holds the same numbers with their checked flag.
    /// </summary>
    public List<int> UnLockStaffInfo = new List<int>();
    public List<UserStuffInfo> StuffInfos = new List<UserStuffInfo>();

    public void AddUnlockStuffInfo(int no)
    {
        if (UnLockStaffInfo.Contains(no))
            return;
        UnLockStaffInfo.Add(no);
        StuffInfos.Add(new UserStuffInfo { no = no });
    }

    public List<UserStuffInfo> GetStuffInfoNoList()
    {
        return StuffInfos;
    }

    public bool IsStuffCheckInfo(int no)
    {
        return StuffInfos.Exists(_ => _.no == no && _.check);
    }
}
