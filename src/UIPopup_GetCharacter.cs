/*
 * Shows a character the player has just obtained. Open stores a close callback, takes the name
 * from the character table, and builds a 3D preview from that character's prefab under
 * characterPos, drawn by the camera on the popup's second child. OnNext runs the callback and then
 * closes every open popup through the popup manager. Disabling the popup destroys the preview and
 * asks Resources to unload unused assets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIPopup_GetCharacter : UIPopup
{
    [SerializeField] private Text text_Name;
    
    [SerializeField] private GameObject characterPos;

    private GameObject create3DInstance;

    /// <summary>
    /// Loaded character assets to unload when the preview goes.
    /// </summary>
    private List<Object> characterModels = new List<Object>();

    private System.Action closeCallback;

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

        if (characterModels.Count > 0)
        {
            foreach (var collectNode in characterModels)
                Resources.UnloadAsset(collectNode);

            characterModels.Clear();
        }
        Resources.UnloadUnusedAssets();
    }

    public void Open(int characterNo, System.Action closeCallback)
    {
        this.closeCallback = closeCallback;

        Table_CharacterInfo currentCharacterInfo = TableManager.Instance.GetCharacterInfo(characterNo);

        text_Name.text = StringManager.GetString(currentCharacterInfo.name);
        
        Create3dCharacter(currentCharacterInfo.no);
    }

    /// <summary>
    /// The previous preview is destroyed first, so repeated Open calls keep at most one instance.
    /// For character 7 the prefab path is Prefabs/Characters/7; a missing prefab makes
    /// Resources.Load return null and Instantiate throw.
    /// </summary>
    private void Create3dCharacter(int no)
    {
        if (create3DInstance != null)
            Destroy(create3DInstance);

        if (characterModels.Count > 0)
        {
            foreach (var collectNode in characterModels)
                Resources.UnloadAsset(collectNode);

            characterModels.Clear();
        }
        Resources.UnloadUnusedAssets();
        
        
        GameObject tmp;
        string folderName = $"Prefabs/Characters/{no}";
        tmp = Resources.Load<GameObject>(folderName);
        create3DInstance = GameObject.Instantiate(tmp, Vector3.zero, Quaternion.identity);
        create3DInstance.transform.localScale = Vector3.one;
        // Setting parent keeps the world position, so the model stays at world zero with unit
        // scale until its local rotation is set below.
        create3DInstance.transform.parent = characterPos.transform;

        var renderTexture = transform.GetChild(1).GetComponent<Camera>().targetTexture;

        if (renderTexture.IsCreated())
            renderTexture.Release();
        
        create3DInstance.transform.localRotation = Quaternion.Euler(0, 180, 0);

        transform.GetChild(1).GetComponent<Camera>().targetTexture = renderTexture;
    }
    
    public void OnNext()
    {
        // The callback runs before ClosePopup, so any popup it opens through the popup manager is
        // hidden and dropped from the stack by that close.
        if (closeCallback != null)
            closeCallback();

        UIManager.Instance.GetPopupManager.ClosePopup();
    }
}
