/*
 * Lists characters and ropes, previews the selected one in 3D, and lets the player buy or equip
 * it. ShowPopup rebuilds both lists from the tables, and then Open switches to the character tab
 * and selects the equipped character. Selections from Open, from a tab switch or after a purchase
 * all go through ProcessMessage to SelectCharacter. SelectCharacter records the number in
 * currentSelectCharacterNo, rebuilds the preview and chooses which panel of characterTab or
 * ropeTab is shown. OnBuy and OnEquip act on that stored number and on the current tab, so a
 * selection has to happen first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_Inventory : UIPopup
{
    /// <summary>
    /// Each line holds a list container, a hidden row template that is cloned once per table entry,
    /// and an item prefab that is cloned into the container once per row.
    /// </summary>
    [SerializeField] private GameObject characterListPart, characterItemBase, characterItem;
    [SerializeField] private GameObject ropeListPart, ropeItemBase, ropeItem;
    
    /// <summary>
    /// SelectCharacter picks one panel per tab: 0 for an owned item that is not equipped, 1 for an
    /// item that is not owned (with its price), 2 for the equipped item.
    /// </summary>
    [SerializeField] private GameObject[] characterTab, ropeTab;

    [SerializeField] private Text text_selectName;
    [SerializeField] private GameObject selectItemPos;

    [SerializeField] private GameObject locked, unlock;
    
    [SerializeField] private GameObject button_Buy;
    [SerializeField] private Text text_Price;

    private List<UI_ItemInventoryCharacter> characterList;
    private List<UI_ItemInventoryRope> ropeList;
    
    /// <summary>
    /// Holds an Inventory_Tab value. OnBuy, OnEquip, SelectCharacter and Create3dCharacter read it
    /// to decide whether a number is a rope or a character.
    /// </summary>
    private int currentSelectTab = 0;

    /// <summary>
    /// Holds the selected number for either tab, so while the rope tab is shown it is a rope
    /// number.
    /// </summary>
    private int currentSelectCharacterNo;
    
    private GameObject create3DInstance;

    private void Awake()
    {
        selectItemPos.gameObject.SetActive(false);
        // The row templates stay inactive; InitList activates each clone it makes from them.
        characterItemBase.gameObject.SetActive(false);
        ropeItemBase.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
        // The preview is destroyed whenever the popup is disabled, which includes the popup
        // manager hiding it.
        if (create3DInstance != null)
            Destroy(create3DInstance);
        
        Resources.UnloadUnusedAssets();
    }

    public override void ShowPopup()
    {
        // The lists are built before Open, because Open searches characterList for the equipped
        // character.
        InitList();
        Open();
    }

    public void InitList()
    {
        int i;
        GameObject go;
        Sprite icon;
        UI_ItemInventoryCharacter characterUI;
        UI_ItemInventoryRope ropeUI;
        
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop and each index stays valid.
        for (i = 0; i < characterListPart.transform.childCount; i++)
            Destroy(characterListPart.transform.GetChild(i).gameObject);

        for (i = 0; i < ropeListPart.transform.childCount; i++)
            Destroy(ropeListPart.transform.GetChild(i).gameObject);

        characterList = new List<UI_ItemInventoryCharacter>();
        ropeList = new List<UI_ItemInventoryRope>();

        // A sorted copy, so the table's own list keeps its order for its other users.
        List<Table_CharacterInfo> characterInfoes = TableManager.Instance.GetCharacterList();
        characterInfoes.Sort(SortList);
        
        // Template clones go under the template's own parent, one per entry in characterInfoes in
        // that order.
        for (i = 0; i < characterInfoes.Count; i++)
        {
            // Clones of the inactive template start inactive, so each one is switched on.
            // Character 5, for example, loads its icon from UI/Icons/icon_5.
            go = GameObject.Instantiate(characterItemBase);
            go.gameObject.SetActive(true);
            
            characterUI = go.GetComponent<UI_ItemInventoryCharacter>();
            // Reparenting keeps the world position, so the scale is reset to one afterwards.
            go.transform.parent = characterItemBase.transform.parent;
            go.transform.localScale = Vector3.one;
            
            icon = Resources.Load<Sprite>($"UI/Icons/icon_{characterInfoes[i].no}");
            
            characterUI.Refresh(characterInfoes[i], icon);
            
            characterList.Add(characterUI);
        }

        // The second pass builds one item prefab per row under characterListPart, in characterList
        // order, named character_ plus the number. It uses the icon and popupManager that the row
        // holds.
        foreach (var collectNode in characterList)
        {
            go = GameObject.Instantiate(characterItem);
            go.name = "character_" + collectNode.characterInfo.no;
            go.transform.parent = characterListPart.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            
            go.GetComponent<UI_ItemRope>().uIPopupManager = collectNode.popupManager;
            // Character items pass Item_Value.Character as the last argument, and the rope call
            // below leaves that argument out.
            go.GetComponent<UI_ItemRope>().SetImage(collectNode.icon, collectNode.characterInfo.no, (int)Item_Value.Character);
        }

        // Ropes keep the table's order with no sort, and take their icons from UI/Rope/rope_ plus
        // the number.
        foreach (var collectNode in TableManager.Instance.GetRopeList())
        {
            go = GameObject.Instantiate(ropeItemBase);
            go.gameObject.SetActive(true);
            
            ropeUI = go.GetComponent<UI_ItemInventoryRope>();
            go.transform.parent = ropeItemBase.transform.parent;
            go.transform.localScale = Vector3.one;
            
            icon = Resources.Load<Sprite>($"UI/Rope/rope_{collectNode.no}");
            
            ropeUI.Refresh(collectNode, icon);
            
            ropeList.Add(ropeUI);
        }
        
        // The same second pass for ropes puts one item prefab per row under ropeListPart, named
        // rope_ plus the number.
        foreach (var collectNode in ropeList)
        {
            go = GameObject.Instantiate(ropeItem);
            go.name = "rope_" + collectNode.ropeInfo.no;
            go.transform.parent = ropeListPart.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            
            go.GetComponent<UI_ItemRope>().uIPopupManager = collectNode.popupManager;
            go.GetComponent<UI_ItemRope>().SetImage(collectNode.icon, collectNode.ropeInfo.no);
        }
    }

    /// <summary>
    /// Puts the character with the higher index among the stage rewards first. A character that is no
    /// stage reward gets index -1, so it sorts after the rewards; equal indexes give 0.
    /// </summary>
    private int SortList(Table_CharacterInfo a, Table_CharacterInfo b)
    {
        return StageRewardIndex(b).CompareTo(StageRewardIndex(a));
    }

    private int StageRewardIndex(Table_CharacterInfo info)
    {
        // FindIndex scans the whole reward list, and SortList calls this twice for each
        // comparison.
        return TableManager.Instance.stageRewardList.FindIndex(reward => reward.itemType == ItemType.character && reward.itemNo == info.no);
    }


    public void Open()
    {
        // Resets to the character tab: every panel is hidden, panel 0 of both tabs is shown, and
        // then SelectCharacter picks the final panels.
        currentSelectTab = (int)Inventory_Tab.Tab_Player;
        
        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        for(int i = 0; i < ropeTab.Length; i++)
            ropeTab[i].SetActive(false);
        
        characterTab[0].SetActive(true);
        ropeTab[0].SetActive(true);
        
        // The rope list sits at z -400 on the character tab and at z 0 on the rope tab (see
        // OnSelectRope), and keeps its x and y.
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,-400);
        ropeListPart.transform.position = v;

        // If no row holds the equipped number, nothing is selected and the panels stay as set
        // above.
        for (int i = 0; i < characterList.Count; i++)
        {
            if (characterList[i].characterInfo.no == UserDataManager.Instance.GetSelectCharacterNo)
            {
                UIMessage signal = new UIMessage { messageID = UIMessageDefine.SelectCharacter, ui = characterList[i] };
                ProcessMessage(signal);
                break;
            }
        }                
    }
    
    public override void ClosePopup()
    {
        // DestroyImmediate removes the preview now rather than at the end of the frame. The popup
        // is hidden before the base close runs.
        DestroyImmediate(create3DInstance);
        gameObject.SetActive(false);
        base.ClosePopup();
    }
    
    public void OnSelectCharacter()
    {
        // Unlike Open, only the character panels are reset here; the rope panels keep their state
        // until SelectCharacter hides them.
        currentSelectTab = (int) Inventory_Tab.Tab_Player;

        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        characterTab[0].SetActive(true);
        
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,-400);
        ropeListPart.transform.position = v;

        for (int i = 0; i < characterList.Count; i++)
        {
            if (characterList[i].characterInfo.no == UserDataManager.Instance.GetSelectCharacterNo)
            {
                UIMessage signal = new UIMessage { messageID = UIMessageDefine.SelectCharacter, ui = characterList[i] };
                ProcessMessage(signal);
                break;
            }
        }
    }
    
    public void OnSelectRope()
    {
        // Switches to the rope tab and selects the equipped rope, using GetSelectWebNo.
        currentSelectTab = (int) Inventory_Tab.tab_Rope;

        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        characterTab[1].SetActive(true);
        
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,0);
        ropeListPart.transform.position = v;
        
        for (int i = 0; i < ropeList.Count; i++)
        {
            if (ropeList[i].ropeInfo.no == UserDataManager.Instance.GetSelectWebNo)
            {
                // The rope row is sent with the SelectCharacter id, and OnMessage then handles it
                // according to the current tab.
                UIMessage signal = new UIMessage { messageID = UIMessageDefine.SelectCharacter, ui = ropeList[i] };
                ProcessMessage(signal);
                break;
            }
        }
    }
    
    /// <summary>
    /// Buys the selected character or rope (by its no, on the tab shown) as its price type says: a
    /// gold item takes the price, an ad-priced one needs a watched rewarded ad, and a stage reward is
    /// not for sale (its stage's reward unlocks it). The item is unlocked, saved and shown owned.
    /// </summary>
    public void OnBuy()
    {
        bool rope = currentSelectTab == (int) Inventory_Tab.tab_Rope;
        int no = currentSelectCharacterNo;
        // Only the table entry for the current tab is looked up, and both lookups use the same
        // stored number.
        Table_RopeInfo ropeInfo = rope ? TableManager.Instance.GetRopeInfo(no) : null;
        Table_CharacterInfo characterInfo = rope ? null : TableManager.Instance.GetCharacterInfo(no);
        int price = rope ? ropeInfo.price : characterInfo.price;

        if ((rope ? ropeInfo.isStageReward : characterInfo.isStageReward) == 1)
            return;

        // An ad-priced item never touches gold. GetItem runs inside the ad callback only when the
        // result is 1.
        if ((rope ? ropeInfo.priceType : characterInfo.priceType) == PriceType.ads)
        {
            AppLovinManager.Instance.ShowRewardAd(AdsType.RV_SkinOpen, result =>
            {
                if (result == 1)
                    GetItem(rope, no);
                else
                    UIManager.Instance.GetGlobalUI.ShowAdsFail();
            });
        }
        else if(price <= UserDataManager.Instance.Gold)
        {
            // Gold is spent only when the balance covers the price. With 300 gold and a price of
            // 250, 50 gold remains and the item is granted; with a price of 350 the
            // not-enough-gold notice shows and nothing changes.
            UserDataManager.Instance.UseGold(price);
            GetItem(rope, no);
        }
        else
            UIManager.Instance.GetGlobalUI.ShowNotEnoughGold();
    }

    /// <summary>
    /// Adds the item to the user data (AddWeb for a rope, AddCharacter for a character) and
    /// refreshes the view. It does not equip the item.
    /// </summary>
    private void GetItem(bool rope, int no)
    {
        if (rope)
            UserDataManager.Instance.AddWeb(no);
        else
            UserDataManager.Instance.AddCharacter(no);
        SaveAndShow(rope, no);
    }

    /// <summary>
    /// The owned panel's button (characterTab[0], ropeTab[0]): equips the owned item shown, saved, so
    /// the next stage plays it.
    /// </summary>
    public void OnEquip()
    {
        bool rope = currentSelectTab == (int) Inventory_Tab.tab_Rope;
        int no = currentSelectCharacterNo;
        // Equipping stops here for any number the user data does not report as owned.
        if (!(rope ? UserDataManager.Instance.IsWeb(no) : UserDataManager.Instance.IsCharacter(no)))
            return;

        if (rope)
            UserDataManager.Instance.SelectWeb(no);
        else
            UserDataManager.Instance.SelectCharacter(no);
        SaveAndShow(rope, no);
    }

    /// <summary>
    /// Saves, and shows the item again with its new state.
    /// </summary>
    private void SaveAndShow(bool rope, int no)
    {
        UserDataManager.Instance.Save();
        // Gold is redrawn after saving, because OnBuy may have spent some.
        UIManager.Instance.GetGlobalUI.SetGoldAmount(UserDataManager.Instance.Gold);

        // The cast to object gives the conditional one common type. If Find matches no row it
        // returns null, and SelectCharacter then skips the item update.
        UIMessage signal = new UIMessage { messageID = UIMessageDefine.SelectCharacter, ui = rope ? (object) ropeList.Find(r => r.ropeInfo.no == no) : characterList.Find(c => c.characterInfo.no == no) };
        ProcessMessage(signal);
    }

    /// <summary>
    /// Entry for the list cells: a tapped cell sends its selection here.
    /// </summary>
    public void ProcessMessage(UIMessage message)
    {
        OnMessage(message);
    }
    
    private void OnMessage(UIMessage message)
    {
        // Only SelectCharacter is handled; every other message is ignored.
        switch (message.messageID)
        {
            case UIMessageDefine.SelectCharacter:
                SelectCharacter(message);
                break;
        }
    }
    
    private void SelectCharacter(UIMessage message)
    {
        // Every row's icon is disabled before the chosen item is shown.
        for (int i = 0; i < characterList.Count; i++)
            characterList[i].icon.enabled = false;
        
        for (int i = 0; i < ropeList.Count; i++)
            ropeList[i].icon.enabled = false;
        
        UI_ItemInventoryCharacter cUI;
        UI_ItemInventoryRope rUI;
        
        // The selection belongs to the tab currently shown.
        for (int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        for (int i = 0; i < ropeTab.Length; i++)
            ropeTab[i].SetActive(false);

        // The cast follows the tab. On the character tab message.ui has to be a
        // UI_ItemInventoryCharacter, and on the rope tab a UI_ItemInventoryRope, or the cast
        // throws.
        if (currentSelectTab == (int)Inventory_Tab.Tab_Player)
        {
            //character
            cUI = (UI_ItemInventoryCharacter) message.ui;

            if (cUI != null)
            {
                // The middle argument is 1 when the user owns the item and 0 otherwise.
                SelectCharacter(cUI.characterInfo.no, UserDataManager.Instance.IsCharacter(cUI.characterInfo.no) ? 1 : 0, UserDataManager.Instance.GetSelectCharacterNo);
            }
        }
        else if(currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            //rope
            rUI = (UI_ItemInventoryRope) message.ui;

            if (rUI != null)
            {
                SelectCharacter(rUI.ropeInfo.no, UserDataManager.Instance.IsWeb(rUI.ropeInfo.no) ? 1 : 0, UserDataManager.Instance.GetSelectWebNo);
            }
        }

        if (currentSelectTab == (int) Inventory_Tab.Tab_Player ||
            currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            // This block runs only while a notify flag is set. The unlock stage is read from the
            // character or rope table, according to the current tab, for currentSelectCharacterNo.
            if (UserDataManager.Instance.IsCharacterRopeNotify())
            {
                // The notify key is the stage that unlocks the item, so viewing the item clears its
                // badge. Removing a key that is not there has no effect.
                UserDataManager.Instance.RemoveNotifyKey(currentSelectTab == (int) Inventory_Tab.Tab_Player ? TableManager.Instance.GetCharacterInfo(currentSelectCharacterNo).unlockStageNo : TableManager.Instance.GetRopeInfo(currentSelectCharacterNo).unlockStageNo);
        
                UserDataManager.Instance.SaveEtcInfo();

                // The lobby then checks its character badge again.
                UIManager.Instance.GetLobbyUI.CheckCharacterNotify();
            }
        }
    }
    
    /// <summary>
    /// no is a character or rope number depending on the tab, and stateUnlock 1 means owned. The
    /// stored number is set before the preview, so Create3dCharacter, OnBuy and OnEquip all see the
    /// new selection.
    /// </summary>
    private void SelectCharacter(int no, int stateUnlock, int stateInven)
    {
        Table_CharacterInfo info;
        bool isUnlock;
        
        currentSelectCharacterNo = no;

        Create3dCharacter(no);

        if (currentSelectTab == (int) Inventory_Tab.Tab_Player)
        {
            info = TableManager.Instance.GetCharacterInfo(no);
            text_selectName.text = StringManager.GetString(info.name);
            
            // A locked character shows both the locked and unlocked images.
            if (stateUnlock != 1)
            {
                isUnlock = false;
                locked.SetActive(true);
                unlock.SetActive(true);

                // The locked image takes the character's own icon only when that sprite exists.
                Sprite icon = Resources.Load<Sprite>($"UI/Icons/icon_{currentSelectCharacterNo}");
                
                if (icon != null)
                {
                    locked.GetComponent<Image>().sprite = icon;
                }
            }
            else
            {
                isUnlock = stateUnlock == 1;
                locked.SetActive(!isUnlock);
                unlock.SetActive(isUnlock);
                
                Sprite icon = Resources.Load<Sprite>($"UI/Icons/icon_{no}");
                
                unlock.GetComponent<Image>().sprite = icon;
                
                // Characters 11, 16 and 20 get their own icon scale, and every other character
                // uses 100.
                if(no == 11)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(150,150,150);
                else if(no == 16)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(160,160,160);
                else if(no == 20)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(120,120,120);
                else
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(100,100,100);
            }


            // Owned and equipped shows panel 2 with the text of string key 1329. Owned but not
            // equipped shows panel 0. Not owned shows panel 1 with the price.
            if (isUnlock)
            {
                characterTab[2].SetActive(false);

                Text text_Maxed = characterTab[2].transform.GetChild(0).GetComponent<Text>();
                if (UserDataManager.Instance.GetSelectCharacterNo == currentSelectCharacterNo)
                {
                    text_Maxed.text = StringManager.GetString("1329");
                    
                    characterTab[1].SetActive(false);
                    characterTab[2].SetActive(true);
                }
                else
                {
                    characterTab[0].SetActive(true);
                }
            }
            else
            {
                characterTab[1].SetActive(true);

                characterTab[2].SetActive(false);

                // The price is the table value written as plain integer text.
                text_Price.text = info.price.ToString();
            }
        }
        else if(currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            Table_RopeInfo info2 = TableManager.Instance.GetRopeInfo(no);
            text_selectName.text = StringManager.GetString(info2.name);
            
            // A rope that is not owned hides the unlocked image, unlike a character that is not
            // owned.
            if (stateUnlock != 1)
            {
                isUnlock = false;
                locked.SetActive(true);
                unlock.SetActive(false);
            }
            else
            {
                isUnlock = stateUnlock == 1;
                locked.SetActive(!isUnlock);
                unlock.SetActive(isUnlock);
            }

            if (isUnlock)
            {
                // ropeTab[2] child 0 holds the rope tab's own equipped label.
                ropeTab[2].SetActive(false);

                Text text_Maxed = ropeTab[2].transform.GetChild(0).GetComponent<Text>();
                if (UserDataManager.Instance.GetSelectWebNo == currentSelectCharacterNo)
                {
                    text_Maxed.text = StringManager.GetString("1329");

                    ropeTab[1].SetActive(false);
                    ropeTab[2].SetActive(true);
                }
                else
                {
                    ropeTab[0].SetActive(true);
                }

                // A rope's icon and its fixed scale of 100 are set only when the rope is owned.
                Sprite icon = Resources.Load<Sprite>($"UI/Rope/rope_{no}");
                unlock.GetComponent<Image>().sprite = icon;
                unlock.GetComponent<RectTransform>().localScale = new Vector3(100,100,100);
            }
            else
            {
                ropeTab[1].SetActive(true);
                ropeTab[2].SetActive(false);

                text_Price.text = info2.price.ToString();
            }
        }
    }
    
    /// <summary>
    /// Replaces any earlier preview and places the new one under selectItemPos, which Awake hid
    /// until there is a preview to show.
    /// </summary>
    private void Create3dCharacter(int no)
    {
        if (create3DInstance != null)
            Destroy(create3DInstance);

        GameObject tmp;
        string folderName = $"Prefabs/Characters/{no}";
        // A missing prefab path gives null from Resources.Load, and Instantiate then throws. A rope
        // previews its web.
        tmp = currentSelectTab == (int) Inventory_Tab.tab_Rope ? CharacterResourceInfo.Instance.GetWeb(no) : Resources.Load<GameObject>(folderName);
        create3DInstance = GameObject.Instantiate(tmp, Vector3.zero, Quaternion.identity);
        create3DInstance.transform.localScale = Vector3.one;
        create3DInstance.transform.parent = selectItemPos.transform;
        selectItemPos.SetActive(true);

        // Number 13 gets its own position, scale and camera size, and every other number shares
        // the second set. On the rope tab the number is a rope number, so rope 13 also takes this
        // branch.
        if (no == 13)
        {
            create3DInstance.transform.localPosition = new Vector3(0, 160, 0);
            create3DInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);
            create3DInstance.transform.localScale = new Vector3(200, 200, 200);

            // The preview camera is the popup's second child, and its orthographic size changes
            // with the branch taken.
            transform.GetChild(1).GetComponent<Camera>().orthographicSize = 32f;
        }
        else
        {
            create3DInstance.transform.localPosition = new Vector3(0, 65, 0);
            create3DInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);
            create3DInstance.transform.localScale = new Vector3(130, 130, 130);

            transform.GetChild(1).GetComponent<Camera>().orthographicSize = 25.2f;
        }
    }
}
