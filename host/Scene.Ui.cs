// The start, UI part: the canvas with UIManager and its screens: the lobby (buttons, texts, badges, debug buttons), the
// global overlay (gold, every notice panel), the popup manager with the stage list, stuff inventory, stuff notice,
// settings and rate popups and the transition and loading covers. The play screen, the result and the shop and
// character popups are UI-B's (Scene.UiPlay.cs), built after this under the same canvas.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>The canvas: UIManager is on it, every screen under it.</summary>
        public static GameObject Canvas;

        /// <summary>
        /// The UI part registers no prefabs or resources ahead of time; every UI object it uses is
        /// created directly in UiObjects.
        /// </summary>
        static partial void UiPrefabs()
        {
        }

        /// <summary>
        /// Creates the canvas first, since every other UI object hangs under Canvas.transform, then
        /// builds the lobby, the global overlay and the popup manager and hands each returned
        /// component to UIManager. UiPlayObjects later looks up UIManager and UIPopupManager under
        /// Canvas, so Canvas has to be assigned here before that part runs.
        /// </summary>
        static partial void UiObjects()
        {
            Canvas = Ui("Canvas", null, typeof(UIManager), typeof(CanvasScaler));
            var ui = Canvas.GetComponent<UIManager>();
            var scaler = Canvas.GetComponent<CanvasScaler>();
            // Portrait reference size, 1080 wide by 1920 high; the same scaler component is then
            // passed to UIManager as canvasScale, so UIManager sees these values.
            scaler.referenceResolution = new Vector2(1080f, 1920f);
            Set(ui, "canvasScale", scaler);
            // MainCamera must already be built when this runs: on a null MainCamera the
            // GetComponent call throws, and without a Camera component UIManager receives null.
            Set(ui, "camera", MainCamera.GetComponent<Camera>());
            // Each builder creates its subtree under the canvas and returns the component on its
            // root; that component is what UIManager is given, not the GameObject.
            Set(ui, "LobbyUI", Lobby(Canvas.transform));
            Set(ui, "GlobalUI", Global(Canvas.transform));
            Set(ui, "PopupManager", Popups(Canvas.transform));

            var character = Ui("UICharacter", Canvas.transform, typeof(UICharacter));
            Set(character.GetComponent<UICharacter>(), "characterPos", Ui("CharacterPos", character.transform).transform);
            Set(ui, "uiCharacter", character.GetComponent<UICharacter>());

            // Both stuff panels start hidden through Off; only StuffInfo's image is handed to
            // UIManager, while StuffGet's image exists just as a child of the hidden StuffGet
            // object.
            var stuffInfo = Off("StuffInfo", Canvas.transform);
            Set(ui, "stuffInfo", stuffInfo);
            Set(ui, "stuffImage", Ui("StuffImage", stuffInfo.transform, typeof(Image)).GetComponent<Image>());
            var stuffGet = Off("StuffGet", Canvas.transform);
            Ui("StuffGetImage", stuffGet.transform, typeof(Image));
            Set(ui, "stuffGet", stuffGet);
        }

        /// <summary>
        /// Builds with Ui and deactivates the result before returning it, so the object and
        /// everything later created under it stay hidden until some code activates it; the
        /// components are attached either way.
        /// </summary>
        static GameObject Off(string name, Transform parent, params Type[] components)
        {
            var go = Ui(name, parent, components);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Returns the Text component rather than its GameObject, so passing the result to Set
        /// hands over the Text; the message defaults to empty when no text is given.
        /// </summary>
        static Text UiText(string name, Transform parent, string text = "")
        {
            var t = Ui(name, parent, typeof(Text)).GetComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A hidden notice panel with its message.</summary>
        static GameObject Notice(string name, Transform parent, string text)
        {
            // For example Notice("GoldNotEnough", parent, "Not enough gold") yields a hidden
            // GoldNotEnough image with an active child GoldNotEnoughText showing that message,
            // which appears as soon as the panel is activated.
            var go = Off(name, parent, typeof(Image));
            UiText(name + "Text", go.transform, text);
            return go;
        }

        static GameObject UiButton(string name, Transform parent) => Ui(name, parent, typeof(Image), typeof(Button));

        /// <summary>
        /// Fills UILobby's fields from a fresh subtree and returns the component for UIManager's
        /// LobbyUI.
        /// </summary>
        static UILobby Lobby(Transform canvas)
        {
            var go = Ui("UILobby", canvas, typeof(UILobby));
            var lobby = go.GetComponent<UILobby>();
            Set(lobby, "startPlayButton", UiButton("ButtonStart", go.transform));

            var progress = Ui("UIScrollViewStageProgress", go.transform, typeof(UIScrollViewStageProgress));
            // Six step images named ProgressStep0 to ProgressStep5, stored in creation order, so
            // steps[i] is ProgressStep{i}.
            var steps = new GameObject[6];
            for (int i = 0; i < steps.Length; i++)
                steps[i] = Ui("ProgressStep" + i, progress.transform, typeof(Image));
            Set(progress.GetComponent<UIScrollViewStageProgress>(), "text_Progress", UiText("ProgressText", progress.transform));
            Set(progress.GetComponent<UIScrollViewStageProgress>(), "steps", steps);
            Set(lobby, "progressInfo", progress.GetComponent<UIScrollViewStageProgress>());
            Set(lobby, "StageInfoText", UiText("StageInfoText", go.transform));

            var characterButton = UiButton("ButtonCharacter", go.transform);
            // The notify badges CharacterNotify and StuffNotify start hidden under their buttons
            // while StuffIcon is visible, so the lobby shows no badge until code turns one on.
            Set(lobby, "characterIcon", Off("CharacterNotify", characterButton.transform, typeof(Image)));
            var stuffButton = UiButton("ButtonStuff", go.transform);
            Set(lobby, "buttonStuff", stuffButton);
            Set(lobby, "stuffIcon", Ui("StuffIcon", stuffButton.transform, typeof(Image)));
            Set(lobby, "StuffNotify", Off("StuffNotify", stuffButton.transform, typeof(Image)));
            Set(lobby, "buttonRemoveAds", UiButton("ButtonRemoveAds", go.transform));

            // The debug panel starts hidden; inside it each pair starts with one side shown:
            // DebugColor01Active visible and DebugColor02Active hidden, DebugPlayUIOff visible and
            // DebugPlayUIOn hidden.
            var debug = Off("LobbyDebug", go.transform);
            Set(lobby, "debugUI", debug);
            Set(lobby, "debugColor01Active", Ui("DebugColor01Active", debug.transform, typeof(Image)));
            Set(lobby, "debugColor02Active", Off("DebugColor02Active", debug.transform, typeof(Image)));
            Set(lobby, "debugButtonPlayUIOff", UiButton("DebugPlayUIOff", debug.transform));
            Set(lobby, "debugButtonPlayUIOn", Off("DebugPlayUIOn", debug.transform, typeof(Image), typeof(Button)));
            return lobby;
        }

        /// <summary>
        /// Fills UIGlobal with the gold display and the notice panels; each notice is its own
        /// hidden panel from Notice, so turning one on does not show another.
        /// </summary>
        static UIGlobal Global(Transform canvas)
        {
            var go = Ui("UIGlobal", canvas, typeof(UIGlobal));
            var global = go.GetComponent<UIGlobal>();
            var gold = Ui("GoldUI", go.transform);
            Set(global, "goldUI", gold);
            Set(global, "goldIcon", Ui("GoldIcon", gold.transform, typeof(Image)));
            Set(global, "text_GoldAmount", UiText("GoldAmount", gold.transform));

            Set(global, "goldNotEnough", Notice("GoldNotEnough", go.transform, "Not enough gold"));
            Set(global, "notifyAdsFail", Notice("NotifyAdsFail", go.transform, "No ad available"));
            Set(global, "notifyInternetFail", Notice("NotifyInternetFail", go.transform, "No internet connection"));
            Set(global, "notifyNotEnoughGold", Notice("NotifyNotEnoughGold", go.transform, "Not enough gold!"));
            Set(global, "notifyRestoreComplete", Notice("NotifyRestoreComplete", go.transform, "Purchases restored"));
            Set(global, "notifyRestoreFail", Notice("NotifyRestoreFail", go.transform, "Restore failed"));
            Set(global, "notifyPurchaseComplete", Notice("NotifyPurchaseComplete", go.transform, "Purchase complete"));
            Set(global, "notifyPurchaseFail", Notice("NotifyPurchaseFail", go.transform, "Purchase failed"));
            Set(global, "debugUI", Off("GlobalDebug", go.transform));
            return global;
        }

        /// <summary>
        /// Each popup builder returns its component, which UIPopupManager receives under the
        /// matching Pop_ name; only the background, the transition cover and the two loading covers
        /// are built inline.
        /// </summary>
        static UIPopupManager Popups(Transform canvas)
        {
            var go = Ui("UIPopupManager", canvas, typeof(UIPopupManager));
            var popups = go.GetComponent<UIPopupManager>();
            Set(popups, "PopupBG", Off("PopupBG", go.transform, typeof(Image)));
            Set(popups, "Pop_StageList", StageList(go.transform));
            Set(popups, "Pop_Setting", Setting(go.transform));
            Set(popups, "Pop_StuffInventory", StuffInventory(go.transform));
            Set(popups, "Pop_StuffNotify", StuffNotify(go.transform));
            Set(popups, "Pop_Rate", Rate(go.transform));
            // The transition cover is created hidden with Image and UIPopup_Transition, and the
            // component, not the GameObject, is what the manager receives.
            Set(popups, "Pop_Transition", Off("UIPopup_Transition", go.transform, typeof(Image), typeof(UIPopup_Transition)).GetComponent<UIPopup_Transition>());
            // InitLoading is the only cover here built active, so its "Loading..." text shows from
            // the start; the manager gets it as a GameObject.
            var init = Ui("InitLoading", go.transform, typeof(Image));
            UiText("InitLoadingText", init.transform, "Loading...");
            Set(popups, "Pop_InitLoading", init);
            Set(popups, "Pop_Loading", Off("Loading", go.transform, typeof(Image)));
            return popups;
        }

        static UIPopup_StageList StageList(Transform parent)
        {
            var go = Off("UIPopup_StageList", parent, typeof(UIPopup_StageList));
            var list = go.GetComponent<UIPopup_StageList>();
            var content = Ui("StageListContent", go.transform);
            // The row template: the act label and a stage button template, copied per act and per stage.
            var row = Ui("UI_ItemStageGroup", content.transform, typeof(UI_ItemStageGroup));
            // UI_ItemStageGroup gets its act Text and the Button component of StageButton;
            // StageText is only a child of that button and is not handed to the group.
            var group = row.GetComponent<UI_ItemStageGroup>();
            Set(group, "text_Act", UiText("ActText", row.transform));
            var stage = UiButton("StageButton", row.transform);
            UiText("StageText", stage.transform);
            Set(group, "stageButton", stage.GetComponent<Button>());
            Set(list, "itemBase", content);
            Set(list, "item", row);
            // One marker per tab array: the normal-tab marker starts visible and the ADS-tab
            // marker hidden.
            Set(list, "tabNormal", new[] { Ui("TabNormalOn", go.transform, typeof(Image)) });
            Set(list, "tabADS", new[] { Off("TabADSOn", go.transform, typeof(Image)) });
            return list;
        }

        static UIPopup_Setting Setting(Transform parent)
        {
            var go = Off("UIPopup_Setting", parent, typeof(UIPopup_Setting));
            var setting = go.GetComponent<UIPopup_Setting>();
            var grid = Ui("Grid", go.transform, typeof(GridLayoutGroup));
            Set(setting, "grid", grid.GetComponent<GridLayoutGroup>());
            // Each toggle is a two-element array in a fixed order, [0] the Off button and [1] the
            // On button, both active at creation.
            Set(setting, "button_Sound", new[] { UiButton("ButtonSoundOff", grid.transform), UiButton("ButtonSoundOn", grid.transform) });
            Set(setting, "button_Haptic", new[] { UiButton("ButtonHapticOff", grid.transform), UiButton("ButtonHapticOn", grid.transform) });
            Set(setting, "button_Restore", UiButton("ButtonRestore", grid.transform));
            Set(setting, "button_Privacy", UiButton("ButtonPrivacy", grid.transform));
            Set(setting, "textCheat", Off("TextCheat", go.transform, typeof(Text)));
            Set(setting, "versionInfo", UiText("VersionInfo", go.transform));
            // Placeholder addresses; the real ones are set per build in the Inspector.
            foreach (var link in new[] { "Twitter", "Instagram", "Facebook", "Youtube", "Lion" })
                Set(setting, "url_" + link, "https://example.com/" + link.ToLower());
            return setting;
        }

        static UIPopup_StuffInventory StuffInventory(Transform parent)
        {
            // The inventory popup starts hidden; ItemList holds ItemContent, which holds the
            // single cell template.
            var go = Off("UIPopup_StuffInventory", parent, typeof(UIPopup_StuffInventory));
            var inventory = go.GetComponent<UIPopup_StuffInventory>();
            var list = Ui("ItemList", go.transform);
            var content = Ui("ItemContent", list.transform);
            // The cell template: the stuff icon and its lock.
            var cell = Ui("UI_ItemStageStuff", content.transform, typeof(Image), typeof(Button), typeof(UI_ItemStageStuff));
            // The cell's icon is the cell's own Image, so icon and button surface are the same
            // graphic; the lock is a separate child image that starts visible.
            Set(cell.GetComponent<UI_ItemStageStuff>(), "icon", cell.GetComponent<Image>());
            Set(cell.GetComponent<UI_ItemStageStuff>(), "lockIcon", Ui("Lock", cell.transform, typeof(Image)));
            Set(inventory, "itemListPart", list);
            Set(inventory, "itemBase", content);
            Set(inventory, "stuffItem", cell);
            Set(inventory, "text_selectName", UiText("StuffSelectName", go.transform));
            Set(inventory, "selectItemPos", Ui("StuffSelectPos", go.transform));
            Set(inventory, "locked", Ui("StuffLocked", go.transform, typeof(Image)));
            Set(inventory, "unlock", Ui("StuffUnlock", go.transform, typeof(Image)));
            Set(inventory, "button_Get", UiButton("ButtonGet", go.transform));
            Set(inventory, "text_Price", UiText("StuffPrice", go.transform));
            return inventory;
        }

        static UIPopup_StuffNotify StuffNotify(Transform parent)
        {
            var go = Off("UIPopup_StuffNotify", parent, typeof(UIPopup_StuffNotify));
            var notify = go.GetComponent<UIPopup_StuffNotify>();
            Set(notify, "stuffImage", Ui("StuffNotifyImage", go.transform, typeof(Image)).GetComponent<Image>());
            Set(notify, "text_Name", UiText("StuffNotifyName", go.transform));
            return notify;
        }

        static UIPopup_Rate Rate(Transform parent)
        {
            var go = Off("UIPopup_Rate", parent, typeof(UIPopup_Rate));
            var rate = go.GetComponent<UIPopup_Rate>();
            var panel = Ui("Rate", go.transform);
            var stars = new System.Collections.Generic.List<GameObject>();
            // Stars run 1 to 5: each makes a visible ButtonRateStar{i} with a hidden RateStar{i}
            // image inside, and the list keeps the hidden images, not the buttons, so rates[0] is
            // RateStar1 and rates[4] is RateStar5.
            for (int i = 1; i <= 5; i++)
                stars.Add(Off("RateStar" + i, UiButton("ButtonRateStar" + i, panel.transform).transform, typeof(Image)));
            Set(rate, "rates", stars);
            Set(rate, "btn_Rate", UiButton("ButtonRate", panel.transform));
            // The disabled rate button is a plain image, visible at creation alongside the active
            // ButtonRate.
            Set(rate, "btn_Rate_Dis", Ui("ButtonRateDisabled", panel.transform, typeof(Image)));
            Set(rate, "rate", panel);
            var thanks = Off("Thanks", go.transform);
            UiText("ThanksText", thanks.transform, "Thank you!");
            Set(rate, "thanks", thanks);
            return rate;
        }
    }
}
