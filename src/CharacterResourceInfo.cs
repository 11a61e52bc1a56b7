using UnityEngine;

public class CharacterResourceInfo : MonoBehaviourSingleton<CharacterResourceInfo>
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public int GetTotalCharacterAmount()
	{
		return characterList.Length;
	}

	public GameObject GetCharacter(int characterNo)
	{
		return GetResInfo(characterNo).prefab;
	}

	public Sprite GetCharacterUIImage(int characterNo)
	{
		return GetResInfo(characterNo).uiImage;
	}

	/// <summary>
	/// Number 2000 is the immortal character (the one the immortal popup hands back); other numbers
	/// index characterList.
	/// </summary>
	private CharacterResInfo GetResInfo(int characterNo)
	{
		if (characterNo == 2000)
			return immortalCharacterInfo;
		return characterList[characterNo];
	}

	public int GetTotalWebAmount()
	{
		return webList.Length;
	}

	public GameObject GetWeb(int webNo)
	{
		return webList[webNo];
	}

	/// <summary>
	/// Stuff 0 means none, so stageStuffList[0] is an empty entry.
	/// </summary>
	public GameObject GetStuff(int no)
	{
		return stageStuffList[no].prefab;
	}

	/// <summary>
	/// The number of the stuff whose prefab this is (0, none, for null), or -1 when it is not listed.
	/// </summary>
	public int GetStuffIndex(GameObject stuff)
	{
		for (int i = 0; i < stageStuffList.Length; i++)
			if (stageStuffList[i].prefab == stuff)
				return i;
		return -1;
	}

	public Sprite GetStuffImage(int no)
	{
		return stageStuffList[no].uiImage;
	}

	/// <summary>
	/// These arrays are filled in the Inspector, and any unassigned element is null.
	/// </summary>
	[SerializeField]
	private CharacterResInfo[] characterList;

	[SerializeField]
	private CharacterResInfo immortalCharacterInfo;

	[SerializeField]
	private GameObject[] webList;

	[SerializeField]
	private StageStuffInfo[] stageStuffList;
}
