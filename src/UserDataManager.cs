/*
 * Singleton holding the player's progress (UserData) and settings and notification flags
 * (UserEtcInfo), both read from and written to Easy Save 3 under two keys. Most methods change
 * only the in-memory records; Save, SaveStage, ResetStageData and SaveEtcInfo write to disk, so
 * other changes last only once one of those runs. Counters are clamped to fixed caps, and the
 * unlock lists act as sets because each add checks Contains first.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserDataManager : MonoBehaviourSingleton<UserDataManager> {

    /// <summary>
    /// Easy Save 3 is given the app identifier as the file path: both records are stored in one file
    /// of that name under persistentDataPath, so a build with a different identifier has its own saves.
    /// </summary>
    private static readonly string key = Application.identifier;
    /// <summary>
    /// A one-shot request to start at a stage (act number, index in the act), read by the next
    /// StageManager Awake; -1 when none.
    /// </summary>
    public static int actNoTemp = -1;
    public static int stageNoTemp = -1;
    /// <summary>
    /// Set by Load in Init; every accessor below reads it directly.
    /// </summary>
    private UserData userData;
    private UserEtcInfo userEtcInfo;

    /// <summary>
    /// Read-only views; changes go through the methods below.
    /// </summary>
    public int PlayStage { get { return this.userData.PlayStage; } }
    public int StageLoop { get { return this.userData.StageLoop; } }
    public int Gold { get { return this.userData.Gold; } }
    public int Key { get { return this.userData.Key; } }
    public int GetSelectCharacterNo { get { return this.userData.SelectCharacter; } }
    public int GetSelectWebNo { get { return this.userData.SelectWeb; } }
    public int GetStageRewardIndex { get { return this.userData.StageRewardIndex; } }
    public int GetStageRewardStep { get { return this.userData.StageRewardStep; } }
    public int GetImmortalCount { get { return this.userData.RemainImmortal; } }

    /// <summary>
    /// Runs in Awake, so the records are there before any Start reads them; the boot's Load reads
    /// the same file again.
    /// </summary>
    protected override void Init()
    {
        Load();
    }

    public void Load()
    {
        // The default record is returned when the key is absent, so a first launch or a reset
        // starts from new records.
        this.userData = ES3.Load<UserData>("user_info_1", key, new UserData());
        this.userEtcInfo = ES3.Load<UserEtcInfo>("user_etc_info_1", key, new UserEtcInfo());           
    }

    public void Save()
    {
        ES3.Save<UserData>("user_info_1", this.userData, key);
        ES3.Save<UserEtcInfo>("user_etc_info_1", this.userEtcInfo, key);
    }

    public void SaveStage(int stageNo)
    {
        // Save writes both whole records, so any unsaved change to other fields is stored here
        // too.
        this.userData.PlayStage = stageNo;
        Save();
    }

    public void IncStageLoop()
    {
        // Capped at 10000 and not saved here.
        this.userData.StageLoop++;
        if(this.userData.StageLoop >= 10000)
            this.userData.StageLoop = 10000;
    }

    public void AddGold(int gold)
    {
        this.userData.Gold += gold;
        // Example: 99999990 + 20 = 100000010, which is clamped to 99999999.
        if(this.userData.Gold >= 99999999)
            this.userData.Gold = 99999999;
    }

    public void UseGold(int useGold)
    {
        // Zero or negative amounts are ignored, and a cost at or above the balance sets Gold to 0,
        // e.g. 50 - 80 gives 0; nothing reports whether the player could afford it.
        if(useGold <= 0)
            return;
        if(useGold >= this.userData.Gold)
            this.userData.Gold = 0;
        else
            this.userData.Gold -= useGold;
    }

    public void DecImmortalCount()
    {
        // Has no floor, so repeated calls go below zero.
        this.userData.RemainImmortal--;
    }

    public void SetImmortalCount(int count)
    {
        this.userData.RemainImmortal = count;
    }

    public static void ResetAllData()
    {
        // With both keys deleted, Load gets the default records; actNoTemp and stageNoTemp are not
        // touched.
        ES3.DeleteKey("user_info_1", key);
        ES3.DeleteKey("user_etc_info_1", key);
        MonoBehaviourSingleton<UserDataManager>.Instance.Load();    
    }

    public void ResetStageData()
    {
        // Only stage progress and reward progress are reset and saved; gold, unlocks and
        // selections stay.
        this.userData.PlayStage = 1;
        this.userData.StageLoop = 0;
        this.userData.StageRewardIndex = 0;
        this.userData.StageRewardStep = 0;
        Save();
    }

    public void SelectCharacter(int no)
    {
        this.userData.SelectCharacter = no;
    }

    public void AddCharacter(int no)
    {
        if(this.userData.UnlockCharacterNos.Contains(no) == false)
            this.userData.UnlockCharacterNos.Add(no);
    }

    public bool IsCharacter(int no)
    {
        if(this.userData.UnlockCharacterNos.Contains(no) == true)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Works on TryOnCharacterNos, a separate list from UnlockCharacterNos used by AddCharacter and
    /// IsCharacter.
    /// </summary>
    public void AddUnlockCharacter(int no)
    {
        if(this.userData.TryOnCharacterNos.Contains(no) == false)
            this.userData.TryOnCharacterNos.Add(no);
    }

    public bool IsUnlockCharacter(int no)
    {
        if(this.userData.TryOnCharacterNos.Contains(no) == true)
            return true;
        else
            return false;
    }

    public void RemoveUnlockCharacter(int no)
    {
        // The adds allow no duplicates, so one Remove clears the number fully.
        if(this.userData.TryOnCharacterNos.Contains(no) == true)
            this.userData.TryOnCharacterNos.Remove(no);
    }

    public void SelectWeb(int no)
    {
        this.userData.SelectWeb = no;
    }

    public void AddWeb(int no)
    {
        if(this.userData.UnlockWebNos.Contains(no) == false)
            this.userData.UnlockWebNos.Add(no);
    }

    public bool IsWeb(int no)
    {
        if(this.userData.UnlockWebNos.Contains(no) == true)
            return true;
        else
            return false;
    }

    public void GetAllCharacter()
    {
        // Adds the 51 numbers 0 to 50, inclusive; numbers already present are skipped and nothing
        // is saved.
        for(int i=0; i<=50; i++)
        {
            AddCharacter(i);
        }
    }
    
    public void IncStageRewardStep()
    {
        this.userData.StageRewardStep++;
        // Range 0 to 99: at 99 the increment gives 100, which is set back to 99.
        if(this.userData.StageRewardStep >= 100)
            this.userData.StageRewardStep = 99;
    }

    /// <summary>
    /// The next reward's progress starts again from 0.
    /// </summary>
    public void IncStageRewardIndex()
    {
        this.userData.StageRewardStep = 0;
        // The index stays within 0 to 9; at 9 it stays 9, but the step is still cleared.
        this.userData.StageRewardIndex++;
        if(this.userData.StageRewardIndex >= 10)
            this.userData.StageRewardIndex = 9;
    }

    public void SetStageRewardIndex(int count)
    {
        // No clamp here, and the step is left as it is.
        this.userData.StageRewardIndex = count;
    }

    public void AddStageStuff(int no)
    {
        this.userData.AddUnlockStuffInfo(no);     
    }

    public bool IsStageStuff(int no)
    {
        return this.userData.UnLockStaffInfo.Contains(no);
    }

    public List<UserStuffInfo> GetStageStuffList()
    {
        return this.userData.GetStuffInfoNoList();
    }

    public void AddAccuireStuffAct(int no)
    {
        if(this.userData.AcquireStuffAct.Contains(no) == false)
            this.userData.AcquireStuffAct.Add(no);    
    }

    public bool IsAccuireStuffAct(int no)
    {
        if(this.userData.AcquireStuffAct.Contains(no) == true)
            return true;
        else
            return false;
    }

    public void AddNotifyKey(int no)
    {
        if(this.userEtcInfo.NotifyActUnClockCharKey.Contains(no) == false)
            this.userEtcInfo.NotifyActUnClockCharKey.Add(no);    
    }

    public bool IsNotifyKey(int no)
    {
        if(this.userEtcInfo.NotifyActUnClockCharKey.Contains(no) == true)
            return true;
        else
            return false;
    }

    public void RemoveNotifyKey(int no)
    {
        if(this.userEtcInfo.NotifyActUnClockCharKey.Contains(no) == true)
            this.userEtcInfo.NotifyActUnClockCharKey.Remove(no);
    }

    public bool IsCharacterRopeNotify()
    {
        // True as soon as any stored stage number is at or below PlayStage, e.g. keys {5, 12} with
        // PlayStage 7 match on 5; an empty list gives false.
        for(int i=0; i<this.userEtcInfo.NotifyActUnClockCharKey.Count; i++)
        {
            int reward = this.userEtcInfo.NotifyActUnClockCharKey[i];
            if(this.userData.PlayStage >= reward)
                return true;
        }

        return false;
    }

    public bool IsStuffNotify()
    {
        // Reads NotifyActUnClockKey, not the list AddNotifyKey fills, and also needs that stage's
        // stuff to be unchecked in UserData.
        for(int i=0; i<this.userEtcInfo.NotifyActUnClockKey.Count; i++)
        {
            int reward = this.userEtcInfo.NotifyActUnClockKey[i];
            if(this.userData.PlayStage >= reward && this.userData.IsStuffCheckInfo(reward) == false)
                return true;
        }
        return false;
    }

    public void SaveEtcInfo()
    {
        // Writes only the settings record; progress changes in userData stay unsaved.
        ES3.Save<UserEtcInfo>("user_etc_info_1", this.userEtcInfo, key);
    }

    /// <summary>
    /// The settings getters and setters below touch memory only; SaveEtcInfo or Save makes them
    /// last.
    /// </summary>
    public int GetSoundState()
    {
        return this.userEtcInfo.SoundState;
    }

    public void SetSoundState(int state)
    {
        this.userEtcInfo.SoundState = state;
    }

    public int GetNotificationState()
    {
        return this.userEtcInfo.NotificationState;
    }

    public void SetNotificationState(int state)
    {
        this.userEtcInfo.NotificationState = state;
    }

    public int GetReviewState()
    {
        return this.userEtcInfo.ReviewState;
    }

    public void SetReviewState(int state)
    {
        this.userEtcInfo.ReviewState = state;
    }


    public int GetVibState()
    {
        return this.userEtcInfo.VibState;
    }

    public void SetVibState(int state)
    {
        this.userEtcInfo.VibState = state;
    }

    public int GetRemoveAdsState()
    {
        return this.userEtcInfo.RemoveAds;
    }

    public void SetRemoveAdsState()
    {
        // Only ever set to 1 here; ResetAllData brings back the default.
        this.userEtcInfo.RemoveAds = 1;
    }

    public int GetBuyAllInOneState()
    {
        return this.userEtcInfo.BuyAllInOne;
    }

    public void SetBuyAllInOneState()
    {
        this.userEtcInfo.BuyAllInOne = 1;
    }
}
