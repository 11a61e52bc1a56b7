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
		return 0;
	}

	public GameObject GetCharacter(int characterNo)
	{
		return null;
	}

	public Sprite GetCharacterUIImage(int characterNo)
	{
		return null;
	}

	public int GetTotalWebAmount()
	{
		return 0;
	}

	public GameObject GetWeb(int webNo)
	{
		return null;
	}

	public GameObject GetStuff(int no)
	{
		return null;
	}

	public int GetStuffIndex(GameObject stuff)
	{
		return 0;
	}

	public Sprite GetStuffImage(int no)
	{
		return null;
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
