using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Character and rope shop: builds the item lists, previews the chosen item in 3D, and shows the
/// buy, select and equipped states.
/// </summary>
public class UIPopup_Inventory : UIPopup
{
    [SerializeField] private GameObject characterListPart, characterItemBase, characterItem;
    [SerializeField] private GameObject ropeListPart, ropeItemBase, ropeItem;
    
    [SerializeField] private GameObject[] characterTab, ropeTab;

    [SerializeField] private Text text_selectName;
    [SerializeField] private GameObject selectItemPos;

    [SerializeField] private GameObject locked, unlock;
    
    [SerializeField] private GameObject button_Buy;
    [SerializeField] private Text text_Price;

    private List<UI_ItemInventoryCharacter> characterList;
    private List<UI_ItemInventoryRope> ropeList;
    
    private int currentSelectTab = 0;

    private int currentSelectCharacterNo;
    private UI_ItemInventoryCharacter currentSelectCharacterUI;
    
    private GameObject create3DInstance;

    private void Awake()
    {
        // Template objects are hidden in Awake so only their clones appear in the lists.
        selectItemPos.gameObject.SetActive(false);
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
        if (create3DInstance != null)
            Destroy(create3DInstance);
        
        Resources.UnloadUnusedAssets();
    }

    public void InitList()
    {
        int i;
        GameObject go;
        Sprite icon;
        UI_ItemInventoryCharacter characterUI;
        UI_ItemInventoryRope ropeUI;
        
        // Destroy runs at the end of the frame, so childCount stays the same during the loop and
        // every old entry gets removed. The new entries are added in the same frame.
        for (i = 0; i < characterListPart.transform.childCount; i++)
            Destroy(characterListPart.transform.GetChild(i).gameObject);

        for (i = 0; i < ropeListPart.transform.childCount; i++)
            Destroy(ropeListPart.transform.GetChild(i).gameObject);

        characterList = new List<UI_ItemInventoryCharacter>();
        ropeList = new List<UI_ItemInventoryRope>();
        
        // Template clones go under the template's own parent, one per entry in CharacterInfoes in
        // its current order.
        for (i = 0; i < DataManager.Inst.CharacterInfoes.Count; i++)
        {
            go = GameObject.Instantiate(characterItemBase);
            go.gameObject.SetActive(true);
            
            characterUI = go.GetComponent<UI_ItemInventoryCharacter>();
            go.transform.parent = characterItemBase.transform.parent;
            go.transform.localScale = Vector3.one;
            
            icon = Resources.Load<Sprite>($"UI/Icons/icon_{DataManager.Inst.CharacterInfoes[i].no}");
            
            characterUI.Refresh(DataManager.Inst.CharacterInfoes[i], icon);
            
            characterList.Add(characterUI);
        }

        // This sorts the shared CharacterInfoes list in place after characterList is already
        // built, so it changes the order only for the next InitList call and for every other user
        // of the list.
        DataManager.Inst.CharacterInfoes.Sort(SortList);

        foreach (var collectNode in characterList)
        {
            go = GameObject.Instantiate(characterItem);
            // List entries are named character_{no} or rope_{no} so they can be told apart in the
            // hierarchy.
            go.name = "character_" + collectNode.characterInfo.no;
            go.transform.parent = characterListPart.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            go.transform.localScale = Vector3.one;
            
            go.GetComponent<UI_ItemRope>().uIPopupManager = collectNode.popupManager;
            // Character entries pass the Item_Value.Character type; rope entries below use the
            // SetImage overload without a type.
            go.GetComponent<UI_ItemRope>().SetImage(collectNode.icon, collectNode.characterInfo.no, (int)Item_Value.Character);
        }

        foreach (var collectNode in DataManager.Inst.RopeInfoes)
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
        
        foreach (var collectNode in ropeList)
        {
            go = GameObject.Instantiate(ropeItem);
            go.name = "rope_" + collectNode.ropeInfo.no;
            go.transform.parent = ropeListPart.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            go.transform.localScale = Vector3.one;
            
            go.GetComponent<UI_ItemRope>().uIPopupManager = collectNode.popupManager;
            go.GetComponent<UI_ItemRope>().SetImage(collectNode.icon, collectNode.ropeInfo.no);
        }
    }

    /// <summary>
    /// Puts the character with the higher index in StageRewardCharacters first. A character not in
    /// that list gets index -1, so it sorts after listed ones. Equal pairs still return 1, so the
    /// order is not consistent and List.Sort may throw or give an unstable result.
    /// </summary>
    private int SortList(Table_CharacterInfo a, Table_CharacterInfo b)
    {
        if (DataManager.Inst.StageRewardCharacters.IndexOf(a) > DataManager.Inst.StageRewardCharacters.IndexOf(b))
            return -1;
        
        return 1;
    }


    /// <summary>
    /// Expects InitList to have run already; otherwise characterList is null.
    /// </summary>
    public void Open()
    {
        currentSelectTab = (int)Inventory_Tab.Tab_Player;
        
        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        for(int i = 0; i < ropeTab.Length; i++)
            ropeTab[i].SetActive(false);
        
        characterTab[0].SetActive(true);
        ropeTab[0].SetActive(true);
        
        // The rope list is pushed to z = -400 while the character tab is shown, and OnSelectRope
        // brings it back to z = 0.
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,-400);
        ropeListPart.transform.position = v;

        // Selects the equipped character, so the preview and buttons match the saved choice as the
        // popup opens.
        for (int i = 0; i < characterList.Count; i++)
        {
            if (characterList[i].characterInfo.no == DataManager.Inst.gamedata.playdata.characterNumber)
            {
                UIMessage signal = new UIMessage();
                signal.message.Set(UI_Signal.EquipItem, null, characterList[i]);
                ProcessMessage(signal);
                break;
            }
        }                
    }
    
    public override void ClosePopup()
    {
        // DestroyImmediate removes the preview in this frame, before the object is deactivated and
        // OnDisable runs.
        DestroyImmediate(create3DInstance);
        gameObject.SetActive(false);
    }
    
    public void OnSelectCharacter()
    {
        currentSelectTab = (int) Inventory_Tab.Tab_Player;

        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        characterTab[0].SetActive(true);
        
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,-400);
        ropeListPart.transform.position = v;

        for (int i = 0; i < characterList.Count; i++)
        {
            if (characterList[i].characterInfo.no == DataManager.Inst.gamedata.playdata.characterNumber)
            {
                UIMessage signal = new UIMessage();
                signal.message.Set(UI_Signal.EquipItem, null, characterList[i]);
                ProcessMessage(signal);
                break;
            }
        }
    }
    
    public void OnSelectRope()
    {
        currentSelectTab = (int) Inventory_Tab.tab_Rope;

        for(int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        characterTab[1].SetActive(true);
        
        Vector3 v = new Vector3(ropeListPart.transform.position.x, ropeListPart.transform.position.y,0);
        ropeListPart.transform.position = v;
        
        for (int i = 0; i < ropeList.Count; i++)
        {
            if (ropeList[i].ropeInfo.no == DataManager.Inst.gamedata.playdata.ropeNumber)
            {
                UIMessage signal = new UIMessage();
                signal.message.Set(UI_Signal.EquipItem, null, ropeList[i]);
                ProcessMessage(signal);
                break;
            }
        }
    }
    
    /// <summary>
    /// currentSelectCharacterNo holds the item no, but here it is used as an index into
    /// CharacterInfoes, so this matches only when the list order lines up with the numbers. Gold is
    /// compared, but no gold is taken off here.
    /// </summary>
    public void OnBuy()
    {
        if(DataManager.Inst.CharacterInfoes[currentSelectCharacterNo].cost <= DataManager.Inst.gamedata.playdata.goldCount)
        {
            DataManager.Inst.CharacterInfoes[currentSelectCharacterNo].state = 1;
            
            UIMessage signal = new UIMessage();
            signal.message.Set(UI_Signal.EquipItem, null, currentSelectCharacterUI);
            ProcessMessage(signal);
        }
        else
            UIManager.Inst.uiCommon.OpenWarning (string.Format (StringManager.GetString ("1337", "gold")));
    }
    
    private void OnMessage(UIMessage message)
    {
        UI_Signal signal;

        signal = (UI_Signal) message.message.SIGNAL;

        // Only EquipItem is handled; every other signal is ignored.
        switch ((UI_Signal) signal)
        {
            case UI_Signal.EquipItem:
                SelectCharacter(message);
                break;
        }
    }
    
    private void SelectCharacter(UIMessage message)
    {
        // Clears every list highlight before a new selection is applied.
        for (int i = 0; i < characterList.Count; i++)
            characterList[i].icon.enabled = false;
        
        for (int i = 0; i < ropeList.Count; i++)
            ropeList[i].icon.enabled = false;
        
        UI_ItemInventoryCharacter cUI;
        UI_ItemInventoryRope rUI;
        
        // The tab comes from the message's first EVENT value rather than the tab currently shown.
        currentSelectTab = (int) message.message.EVENT[0];

        for (int i = 0; i < characterTab.Length; i++)
            characterTab[i].SetActive(false);
        for (int i = 0; i < ropeTab.Length; i++)
            ropeTab[i].SetActive(false);

        if (currentSelectTab == (int)Inventory_Tab.Tab_Player)
        {
            //character
            cUI = (UI_ItemInventoryCharacter) message.ui;

            if (cUI != null)
            {
                SelectCharacter(cUI.characterInfo.no, cUI.characterInfo.state, (int) DataManager.Inst.gamedata.playdata.characterNumber);
            }
        }
        else if(currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            //rope
            rUI = (UI_ItemInventoryRope) message.ui;

            if (rUI != null)
            {
                SelectCharacter(rUI.ropeInfo.no, rUI.ropeInfo.state, (int) DataManager.Inst.gamedata.playdata.ropeNumber);
            }
        }

        if (currentSelectTab == (int) Inventory_Tab.Tab_Player ||
            currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            if (DataManager.Inst.IsNewItem((Inventory_Tab) currentSelectTab))
            {
                // The new-item key is no + tab × 1000; for example, item 7 on tab 1 gives 1007.
                // Removing a key that is not there has no effect.
                DataManager.Inst.gamedata.clientData.newItemList.Remove(currentSelectCharacterNo + (currentSelectTab * 1000));
        
                DataManager.Inst.Save();

                UI.lobby.lobbyui.lobby_bottom_switch.tab[0].btn_inventory.NewItem();
            }
        }
    }
    
    /// <summary>
    /// stateUnlock equal to 1 means owned. stateInven is passed in but not read.
    /// </summary>
    private void SelectCharacter(int no, int stateUnlock, int stateInven)
    {
        Table_CharacterInfo info;
        bool isUnlock;
        
        currentSelectCharacterNo = no;

        Create3dCharacter(no);

        if (currentSelectTab == (int) Inventory_Tab.Tab_Player)
        {
            info = DataManager.Inst.GetCharacterInfo(no);
            text_selectName.text = StringManager.GetString(info.nameStringKey);
            
            // While any character is locked, this branch treats every character as locked and
            // shows both the locked and unlocked images.
            if (DataManager.Inst.GetCharacterLockCount() > 0)
            {
                isUnlock = false;
                locked.SetActive(true);
                unlock.SetActive(true);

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
                
                // Scales the icon by character no: 11 gives 150, 16 gives 160, 20 gives 120, and
                // every other no gives 100.
                if(no == 11)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(150,150,150);
                else if(no == 16)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(160,160,160);
                else if(no == 20)
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(120,120,120);
                else
                    unlock.GetComponent<RectTransform>().localScale = new Vector3(100,100,100);
            }


            if (isUnlock)
            {
                characterTab[2].SetActive(false);

                // characterTab[2] child 0 must hold the Text that shows the equipped label.
                Text text_Maxed = characterTab[2].transform.GetChild(0).GetComponent<Text>();
                if (DataManager.Inst.gamedata.playdata.characterNumber == currentSelectCharacterNo)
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

                text_Price.text = info.cost.ToString();
            }
        }
        else if(currentSelectTab == (int) Inventory_Tab.tab_Rope)
        {
            Table_RopeInfo info2 = DataManager.Inst.GetRopeInfo(no);
            text_selectName.text = StringManager.GetString(info2.nameStringKey);
            
            if (DataManager.Inst.GetRopeLockCount() > 0)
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
                // The rope branch also hides characterTab[2] and reads its label, so both tabs
                // share the same equipped-label object.
                characterTab[2].SetActive(false);

                Text text_Maxed = characterTab[2].transform.GetChild(0).GetComponent<Text>();
                if (DataManager.Inst.gamedata.playdata.ropeNumber == currentSelectCharacterNo)
                {
                    text_Maxed.text = StringManager.GetString("1329");

                    ropeTab[1].SetActive(false);
                    ropeTab[2].SetActive(true);
                }
                else
                {
                    ropeTab[0].SetActive(true);
                }

                Sprite icon = Resources.Load<Sprite>($"UI/Rope/rope_{no}");
                unlock.GetComponent<Image>().sprite = icon;
                unlock.GetComponent<RectTransform>().localScale = new Vector3(100,100,100);
            }
            else
            {
                ropeTab[1].SetActive(true);
                ropeTab[2].SetActive(false);

                text_Price.text = info2.cost.ToString();
            }
        }
    }
    
    /// <summary>
    /// Replaces any earlier preview and places the new one under selectItemPos, which Awake hid.
    /// </summary>
    private void Create3dCharacter(int no)
    {
        if (create3DInstance != null)
            Destroy(create3DInstance);

        GameObject tmp;
        string folderName = $"Prefabs/Characters/{no}";
        // A missing prefab path gives null from Resources.Load, and Instantiate then throws.
        tmp = Resources.Load<GameObject>(folderName);
        create3DInstance = GameObject.Instantiate(tmp, Vector3.zero, Quaternion.identity);
        create3DInstance.transform.localScale = new Vector3(1, 1, 1);
        create3DInstance.transform.parent = selectItemPos.transform;

        // Character 13 gets its own offset, a scale of 200 and an orthographic size of 32. Every
        // other character uses an offset of 65, a scale of 130 and an orthographic size of 25.2.
        if (no == 13)
        {
            create3DInstance.transform.localPosition = new Vector3(0, 160, 0);
            create3DInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);
            create3DInstance.transform.localScale = new Vector3(200, 200, 200);

            // Child index 1 must be the preview Camera, the same layout UIPopup_GetCharacter
            // relies on.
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
