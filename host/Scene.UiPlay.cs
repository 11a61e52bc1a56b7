// The start, play-screen part: the play screen (guides, tutorial, enemy list, boss UI), the stage result (panels, reward
// gauge, multiplier, buttons), the character and rope shop and the character popups, under the canvas that the UI part
// builds; the preview art and icons they load; SquareUI on the main camera.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static partial class Scene
    {
        /// <summary>
        /// Registers one preview object and one icon per character index 0 to CharacterCount - 1,
        /// under "Prefabs/Characters/{i}" and "UI/Icons/icon_{i}", and one rope sprite per index 0
        /// to WebCount - 1; with CharacterCount 3 the keys are Prefabs/Characters/0, 1 and 2, and a
        /// count of zero registers nothing.
        /// </summary>
        static partial void UiPlayPrefabs()
        {
            // Preview models (Prefabs/Characters/{no}) and list icons, blank placeholders.
            for (int i = 0; i < CharacterCount; i++)
            {
                UnityHost.RegisterResource("Prefabs/Characters/" + i, Obj("Preview_" + i));
                UnityHost.RegisterResource("UI/Icons/icon_" + i, new Sprite { name = "icon_" + i });
            }
            for (int i = 0; i < WebCount; i++)
                UnityHost.RegisterResource("UI/Rope/rope_" + i, new Sprite { name = "rope_" + i });
        }

        /// <summary>
        /// Adds the play screen and four character popups to the UI part's canvas, so Canvas must
        /// be assigned and its UIManager and UIPopupManager built first; the play screen goes to
        /// UIManager as PlayUI, the popups to UIPopupManager.
        /// </summary>
        static partial void UiPlayObjects()
        {
            // SquareUI goes on the camera object itself, not under the canvas; MainCamera must
            // exist at this point.
            MainCamera.AddComponent<SquareUI>();

            // Passing true makes the search include inactive objects, and GetComponentInChildren
            // also checks Canvas itself, which is where UIManager sits.
            var ui = Canvas.GetComponentInChildren<UIManager>(true);
            var play = PlayScreen(Canvas.transform);
            Set(ui, "PlayUI", play);

            var popups = Canvas.GetComponentInChildren<UIPopupManager>(true);
            var parent = popups != null ? popups.transform : Canvas.transform;
            Set(popups, "Pop_Inventory", Inventory(parent));
            Set(popups, "Pop_GetCharacter", GetCharacter(parent));
            Set(popups, "Pop_NewCharacter", NewCharacter(parent));
            Set(popups, "Pop_GetImmortalCharacter", ImmortalCharacter(parent));
        }

        /// <summary>
        /// Returns the GameObject, not the Text, so callers that need the Text call
        /// GetComponent&lt;Text&gt;() on it.
        /// </summary>
        static GameObject Label(string name, Transform parent) => Ui(name, parent, typeof(Text));

        /// <summary>
        /// Builds with Ui and deactivates before returning, so the object and its later children
        /// start hidden; it matches Off in the UI part.
        /// </summary>
        static GameObject Hidden(string name, Transform parent, params Type[] components)
        {
            var go = Ui(name, parent, components);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Builds UIPlay's subtree: the result screen first, then the guides, tutorial, boss UI,
        /// debug panel and enemy list; among the guides only the cuttable guide starts hidden.
        /// </summary>
        static UIPlay PlayScreen(Transform canvas)
        {
            var go = Ui("UIPlay", canvas, typeof(UIPlay));
            var play = go.GetComponent<UIPlay>();
            Set(play, "gameResult", Result(go.transform));
            Set(play, "cuttableGuideUI", Hidden("CuttableGuide", go.transform));
            Set(play, "targetWallGuideUI", Ui("TargetWallGuide", go.transform));
            Set(play, "targetDisableGuideUI", Ui("TargetDisableGuide", go.transform));
            Set(play, "targetEnemyGuideUI", Ui("TargetEnemyGuide", go.transform));
            Set(play, "targetItemGuideUI", Ui("TargetItemGuide", go.transform));
            Set(play, "tutorialUI", Ui("Tutorial", go.transform));
            Set(play, "bossIntroUI", Ui("BossIntro", go.transform));
            var hp = Ui("BossHP", go.transform);
            var fill = new GameObject[3];
            var empty = new GameObject[3];
            // Three boss HP slots, each a fill and an empty image with the same index, so
            // bossHPFill[i] and bossHPEmpty[i] belong to slot i; all six start visible.
            for (int i = 0; i < 3; i++)
            {
                fill[i] = Ui("BossHPFill" + i, hp.transform, typeof(Image));
                empty[i] = Ui("BossHPEmpty" + i, hp.transform, typeof(Image));
            }
            Set(play, "bossHPUI", hp);
            Set(play, "bossHPFill", fill);
            Set(play, "bossHPEmpty", empty);
            Set(play, "debugUI", Ui("PlayDebug", go.transform));

            var list = Ui("StageEnemyList", go.transform, typeof(UIScrollViewStageEnemyList));
            // EnemyIcon is the list's item template, with a visible Killed image inside it.
            var icon = Ui("EnemyIcon", list.transform, typeof(Image));
            Ui("Killed", icon.transform, typeof(Image));
            Set(list.GetComponent<UIScrollViewStageEnemyList>(), "item", icon);
            Set(play, "stageEnemyList", list.GetComponent<UIScrollViewStageEnemyList>());
            return play;
        }

        static UIGameResult Result(Transform parent)
        {
            // The whole result starts hidden, with UIGameResult and UIGameResultEvent on the same
            // object; ResultClear and ResultFail are both built as active children of it.
            var go = Hidden("UIGameResult", parent, typeof(UIGameResult), typeof(UIGameResultEvent));
            var result = go.GetComponent<UIGameResult>();
            var clear = Ui("ResultClear", go.transform);
            Set(result, "gameResultClear", clear);
            Set(result, "gameResultFail", Ui("ResultFail", go.transform));
            Set(result, "stageComplete", Ui("StageComplete", clear.transform));
            Set(result, "actComplete", Ui("ActComplete", clear.transform));
            Set(result, "rewardProgress", Ui("RewardProgress", clear.transform));
            Set(result, "rewardGradeBG", new GameObject[0]);
            Set(result, "rewardGradeText", new GameObject[0]);

            // The gauge's parent gives the full width; the parent's parent's third child is the fill effect.
            var panel = Ui("GaugePanel", clear.transform);
            var back = Ui("GaugeBack", panel.transform);
            back.GetComponent<RectTransform>().sizeDelta = new Vector2(500f, 40f);
            var gauge = Ui("Gauge", back.transform, typeof(Image));
            Set(result, "gauge", gauge.GetComponent<Image>());
            // The order of the three panel children matters: GaugeBack, then GaugeAmount, then
            // GaugeEffect, so the hidden effect is at child index 2 of GaugePanel; adding another
            // child before it would shift that.
            Set(result, "text_GaugeAmount", Label("GaugeAmount", panel.transform).GetComponent<Text>());
            Hidden("GaugeEffect", panel.transform);
            Set(result, "gaugeTime", 1f);
            Set(result, "rewardPopupWaitTime", 1f);
            Set(result, "text_GoldAmount", Label("ResultGold", clear.transform).GetComponent<Text>());

            var multiplier = Ui("UIGameResultRewardMultiplier", clear.transform, typeof(UIGameResultRewardMultiplier));
            var rm = multiplier.GetComponent<UIGameResultRewardMultiplier>();
            Set(rm, "text_RewardAmount", Label("RewardAmount", multiplier.transform).GetComponent<Text>());
            Set(rm, "iconAds", Ui("IconAds", multiplier.transform, typeof(Image)));
            // The arrow starts hidden and carries an Animation, which the multiplier receives as
            // the component.
            Set(rm, "arrow", Hidden("MultiplierArrow", multiplier.transform, typeof(Animation)).GetComponent<Animation>());
            Set(result, "rewardMultiplier", rm);

            Set(result, "button_Next", Ui("ButtonNext", clear.transform, typeof(Button)));
            // The retry button sits on the result root, not under ResultClear, while the next
            // button is inside ResultClear; the cross-promo panel is a hidden child of the root.
            Set(result, "button_ReTry", Ui("ButtonRetry", go.transform, typeof(Button)));
            Set(result, "crossPromo", Hidden("CrossPromo", go.transform));
            return result;
        }

        /// <summary>A popup's first child is its panel and its second the preview camera, as the popups expect.</summary>
        static GameObject Popup(string name, Transform parent, Type type, out Transform panel)
        {
            // The popup is hidden as a whole; Panel is created before PreviewCamera so they take
            // child indexes 0 and 1, and the panel goes back through the out parameter for the
            // caller to fill.
            var go = Hidden(name, parent, type);
            panel = Ui("Panel", go.transform).transform;
            // The preview camera renders into its own RenderTexture rather than to the screen.
            var camera = Ui("PreviewCamera", go.transform, typeof(Camera));
            camera.GetComponent<Camera>().targetTexture = new RenderTexture();
            return go;
        }

        static UIPopup_Inventory Inventory(Transform parent)
        {
            var go = Popup("UIPopup_Inventory", parent, typeof(UIPopup_Inventory), out var panel);
            var inventory = go.GetComponent<UIPopup_Inventory>();

            // The list entries (data and icon) live beside the lists; the cell templates wait off screen.
            var bases = Ui("ItemBases", panel);
            // The cell templates sit under a hidden CellTemplates object while ItemBases stays
            // visible, so the templates never show in place.
            var cells = Hidden("CellTemplates", panel);
            // The loop runs twice, first for characters and then for ropes; the rope flag picks
            // both the field names and the entry component.
            foreach (var kind in new[] { "Character", "Rope" })
            {
                bool rope = kind == "Rope";
                Set(inventory, rope ? "ropeListPart" : "characterListPart", Ui(kind + "List", panel));
                var entry = Ui(kind + "ItemBase", bases.transform, typeof(Image), rope ? typeof(UI_ItemInventoryRope) : typeof(UI_ItemInventoryCharacter));
                // The entry's popupManager and icon are public fields assigned directly, pointing
                // back at this popup and at the entry's own Image.
                if (rope) { var e = entry.GetComponent<UI_ItemInventoryRope>(); e.popupManager = inventory; e.icon = entry.GetComponent<Image>(); }
                else { var e = entry.GetComponent<UI_ItemInventoryCharacter>(); e.popupManager = inventory; e.icon = entry.GetComponent<Image>(); }
                Set(inventory, rope ? "ropeItemBase" : "characterItemBase", entry);
                Set(inventory, rope ? "ropeItem" : "characterItem", Ui(kind + "Cell", cells.transform, typeof(Image), typeof(UI_ItemRope)));

                // [0] owned, [1] buy, [2] equipped (its first child is the equipped label).
                var tabs = new[] { Ui(kind + "Owned", panel), Ui(kind + "ForSale", panel), Ui(kind + "Equipped", panel) };
                // The label is the first object created under tabs[2], so it is that tab's first
                // child; all three tabs stay visible.
                Label(kind + "EquippedLabel", tabs[2].transform);
                Set(inventory, rope ? "ropeTab" : "characterTab", tabs);
            }

            Set(inventory, "text_selectName", Label("SelectName", panel).GetComponent<Text>());
            Set(inventory, "selectItemPos", Ui("SelectItemPos", panel));
            Set(inventory, "locked", Ui("Locked", panel, typeof(Image)));
            Set(inventory, "unlock", Ui("Unlock", panel, typeof(Image)));
            Set(inventory, "button_Buy", Ui("ButtonBuy", panel, typeof(Button)));
            Set(inventory, "text_Price", Label("Price", panel).GetComponent<Text>());
            return inventory;
        }

        /// <summary>
        /// Like the other character popups it is built hidden through Popup, and its name label and
        /// character anchor go into the returned panel.
        /// </summary>
        static UIPopup_GetCharacter GetCharacter(Transform parent)
        {
            var go = Popup("UIPopup_GetCharacter", parent, typeof(UIPopup_GetCharacter), out var panel);
            var popup = go.GetComponent<UIPopup_GetCharacter>();
            Set(popup, "text_Name", Label("GetCharacterName", panel).GetComponent<Text>());
            Set(popup, "characterPos", Ui("GetCharacterPos", panel));
            return popup;
        }

        static UIPopup_NewCharacter NewCharacter(Transform parent)
        {
            var go = Popup("UIPopup_NewCharacter", parent, typeof(UIPopup_NewCharacter), out var panel);
            var popup = go.GetComponent<UIPopup_NewCharacter>();
            Set(popup, "text_Name", Label("NewCharacterName", panel).GetComponent<Text>());
            Set(popup, "text_Price", Label("NewCharacterPrice", panel).GetComponent<Text>());
            Set(popup, "characterPos", Ui("NewCharacterPos", panel));
            var stars = new GameObject[3];
            for (int i = 0; i < stars.Length; i++)
                stars[i] = Ui("GradeStar" + i, panel, typeof(Image));
            Set(popup, "grade", stars);
            return popup;
        }

        static UIPopup_ImmortalCharacter ImmortalCharacter(Transform parent)
        {
            var go = Popup("UIPopup_ImmortalCharacter", parent, typeof(UIPopup_ImmortalCharacter), out var panel);
            var popup = go.GetComponent<UIPopup_ImmortalCharacter>();
            Set(popup, "character", Ui("ImmortalCharacter", panel));
            return popup;
        }
    }
}
