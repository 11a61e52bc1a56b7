using System;
using System.Collections.Generic;

/// <summary>
/// Settings and notices, saved as "user_etc_info_1". Sound, notifications and vibration start on (1).
/// </summary>
[Serializable]
public class UserEtcInfo
{
    public List<int> NotifyActUnClockCharKey = new List<int>();
    public List<int> NotifyActUnClockKey = new List<int>();
    public int SoundState = 1;
    public int NotificationState = 1;
    public int ReviewState;
    public int VibState = 1;
    public int RemoveAds;
    public int BuyAllInOne;
}
