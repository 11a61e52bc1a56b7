using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Notice that a stuff (collectible) was unlocked.
/// </summary>
public class UIPopup_StuffNotify : UIPopup
{

	#region Variables (Serialized)

#pragma warning disable 0649
	[SerializeField] private Image stuffImage;
	[SerializeField] private Text text_Name;
#pragma warning restore 0649

	#endregion

	#region Public Method

	public void Open(int stuffNo)
	{
		stuffImage.sprite = CharacterResourceInfo.Instance.GetStuffImage(stuffNo);
		text_Name.text = string.Empty;
		// The name is the one of the act's set that holds this stuff.
		for (int no = 0; no < TableManager.Instance.GetStuffInvenCount(); no++)
			if (TableManager.Instance.GetStuffInvenInfo(no).items.Contains(stuffNo))
				text_Name.text = TableManager.Instance.GetStuffInvenInfo(no).name;
	}

	#endregion

}
