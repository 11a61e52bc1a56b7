/*
 * Walks the inventory shop and the character popups through UI presses, checking gold, ownership
 * and what the panels show. Buying needs enough gold or, for ad-priced items, a watched ad
 * controlled by the "ads" command or MaxSdk.AdsReady, and the rope tab buys webs by number
 * separately from characters. Popups are opened from the lobby's inventory button or directly
 * through UIPopupManager, and Start() is called again to show that purchases and the equipped
 * choice survive a restart.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The character and rope shop and the character popups.</summary>
public class ShopTests : Play
{
    static bool On(string name) => Scene.Find(name).activeInHierarchy;
    static string Text(string name) => Scene.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Uses activeSelf, unlike On, so a notice counts as shown even if a parent is hidden.
    /// </summary>
    static bool Notice(string name) => Scene.Find(name).activeSelf;
    static UIPopupManager Popups => UIManager.Instance.GetPopupManager;

    [Fact]
    public void BuyingACharacterNeedsTheGoldTakesItAndKeepsItAfterARestart()
    {
        Start();
        Run("press UILobby OnInventory");
        // Character 4 is Ranger at 300 gold; the first buy, with no gold added, is refused with
        // the not-enough-gold notice.
        Run("press character_4 OnClick");
        Assert.Equal("Ranger", Text("SelectName"));
        Assert.Equal("300", Text("Price"));
        Assert.True(Scene.Find("SelectItemPos").transform.GetChild(0).gameObject.activeInHierarchy);

        Run("press UIPopup_Inventory OnBuy");
        Assert.True(Notice("NotifyNotEnoughGold"));
        Assert.False(UserDataManager.Instance.IsCharacter(4));

        UserDataManager.Instance.AddGold(500);
        Run("press UIPopup_Inventory OnBuy");
        // With 500 gold added, the buy leaves 500 − 300 = 200.
        Assert.Equal(200, UserDataManager.Instance.Gold);
        Assert.True(On("CharacterOwned"));
        Assert.False(On("CharacterForSale"));
        Run("press UIPopup_Inventory OnEquip");
        Assert.True(On("CharacterEquipped") && !On("CharacterOwned"));

        // After the restart, ownership, gold and the equipped character are kept, and the
        // inventory opens on Ranger again.
        Start();
        Assert.True(UserDataManager.Instance.IsCharacter(4));
        Assert.Equal(200, UserDataManager.Instance.Gold);
        Run("press UILobby OnInventory");
        Assert.Equal("Ranger", Text("SelectName"));
        Assert.True(On("CharacterEquipped"));
    }

    [Fact]
    public void TheRopeTabBuysARopeNotTheCharacterOfThatNumber()
    {
        Start();
        UserDataManager.Instance.AddGold(1000);
        Run("press UILobby OnInventory");
        // The inventory opens on the equipped character, Rookie.
        Assert.Equal("Rookie", Text("SelectName"));
        Assert.True(On("CharacterEquipped"));

        // Switching to the rope tab must not throw and selects the equipped Basic Rope.
        Assert.DoesNotContain("Exception", Run("press UIPopup_Inventory OnSelectRope"));
        Assert.Equal("Basic Rope", Text("SelectName"));
        Assert.True(On("RopeEquipped"));
        Assert.Equal("Equipped", Text("RopeEquippedLabel"));
        Assert.DoesNotContain("Exception", Run("press rope_6 OnClick"));
        // Rope 6 is bought from 1000 gold leaving 200, so it costs 800; only the web flag for 6 is
        // set, not character 6.
        Run("press UIPopup_Inventory OnBuy");
        Assert.True(UserDataManager.Instance.IsWeb(6));
        Assert.False(UserDataManager.Instance.IsCharacter(6));
        Assert.Equal(200, UserDataManager.Instance.Gold);
        Run("press UIPopup_Inventory OnEquip");
        Assert.True(On("RopeEquipped"));

        Run("press UIPopup_Inventory OnSelectCharacter");
        Assert.Equal("Rookie", Text("SelectName"));
        Run("press UIPopup_Inventory ClosePopup");
        Run("press UILobby OnStartPlay");
        // Starting play shows the equipped rope's material, web_06, on the web part.
        Assert.Equal("web_06", Scene.Find("WebPart").GetComponent<MeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void AnAdPricedItemNeedsAWatchedAdAndAStageRewardIsNotForSale()
    {
        Start();
        Run("press UILobby OnInventory");
        Run("press character_9 OnClick");
        // Pressing buy on character 9 leaves it unowned.
        Run("press UIPopup_Inventory OnBuy");
        Assert.False(UserDataManager.Instance.IsCharacter(9));

        Run("press UIPopup_Inventory OnSelectRope");
        Run("press rope_2 OnClick");
        // Rope 2 is ad-priced: with ads off the buy fails after the 0.2 second wait and shows the
        // ad-failure notice, and with ads ready it becomes owned.
        Run("ads none");
        Run("press UIPopup_Inventory OnBuy");
        Run("wait 0.2");
        Assert.False(UserDataManager.Instance.IsWeb(2));
        Assert.True(Notice("NotifyAdsFail"));
        Run("ads ready");
        Run("press UIPopup_Inventory OnBuy");
        Run("wait 0.2");
        Assert.True(UserDataManager.Instance.IsWeb(2));
        Assert.True(On("RopeOwned"));
    }

    [Fact]
    public void StageRewardCharactersComeFirstAndTheOrderIsConsistent()
    {
        Start();
        Run("press UILobby OnInventory");
        // Reads the character list's cell names in hierarchy order.
        string[] Cells() => Scene.Find("CharacterList").GetComponentsInChildren<UI_ItemRope>().Select(c => c.name).ToArray();
        var cells = Cells();
        // The first five cells are the odd-numbered characters from 9 down, and reopening the
        // inventory must give the same full order.
        Assert.Equal(new[] { "character_9", "character_7", "character_5", "character_3", "character_1" }, cells.Take(5));

        Run("press UIPopup_Inventory ClosePopup");
        Run("press UILobby OnInventory");
        Assert.Equal(cells, Cells());
    }

    [Fact]
    public void ANewCharacterIsBoughtWithGold()
    {
        Start();
        bool next = false;
        // The popup takes a character number and a callback; one frame passes so it can fill its
        // labels.
        Popups.OpenPopup_NewCharacter(6, () => next = true);
        UnityHost.Frame();
        Assert.Equal("Pirate", Text("NewCharacterName"));
        Assert.Equal("800", Text("NewCharacterPrice"));
        Assert.True(On("GradeStar1") && !On("GradeStar2"));

        // Without gold the notice appears, and neither ownership nor the callback happens.
        Run("press UIPopup_NewCharacter OnGetCharacterGold");
        Assert.True(Notice("NotifyNotEnoughGold"));
        Assert.False(UserDataManager.Instance.IsCharacter(6) || next);

        UserDataManager.Instance.AddGold(1000);
        Run("press UIPopup_NewCharacter OnGetCharacterGold");
        Assert.True(UserDataManager.Instance.IsCharacter(6) && next);
        // After the 800 price is paid from 1000 gold, 200 is left, the callback has run and the
        // popup has closed.
        Assert.Equal(200, UserDataManager.Instance.Gold);
        Assert.False(On("UIPopup_NewCharacter"));
    }

    [Fact]
    public void ANewCharacterIsUnlockedForAWatchedAd()
    {
        Start();
        bool next = false;
        Popups.OpenPopup_NewCharacter(8, () => next = true);
        // The ad unlock completes after the 0.2 second wait, granting character 8 and running the
        // callback.
        Run("press UIPopup_NewCharacter OnGetCharacterAds");
        Run("wait 0.2");
        Assert.True(UserDataManager.Instance.IsCharacter(8) && next);
    }

    [Fact]
    public void AGotCharacterIsShownAndCallsBack()
    {
        Start();
        bool next = false;
        // Character 3 shows as Climber, and OnNext runs the callback and closes the popup.
        Popups.OpenPopup_GetCharacter(3, () => next = true);
        UnityHost.Frame();
        Assert.Equal("Climber", Text("GetCharacterName"));
        Run("press UIPopup_GetCharacter OnNext");
        Assert.True(next);
        Assert.False(On("UIPopup_GetCharacter"));
    }

    [Fact]
    public void TheImmortalCharacterNeedsAWatchedAd()
    {
        Start();
        int got = 0;
        // The callback receives a number; got stays at 0 while the ad fails, and a watched ad
        // passes 2000 and closes the popup.
        Popups.OpenPopup_GetImmortalCharacter(no => got = no);
        MaxSdk.AdsReady = false;
        Run("press UIPopup_ImmortalCharacter OnGetCharacterAds");
        Run("wait 0.2");
        Assert.Equal(0, got);
        Assert.True(Notice("NotifyAdsFail"));
        Assert.True(On("UIPopup_ImmortalCharacter"));

        MaxSdk.AdsReady = true;
        Run("press UIPopup_ImmortalCharacter OnGetCharacterAds");
        Run("wait 0.2");
        Assert.Equal(2000, got);
        Assert.False(On("UIPopup_ImmortalCharacter"));
    }
}
