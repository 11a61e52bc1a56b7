namespace LionStudios.GDPR
{
	/// <summary>
	/// Keys of the prompt's strings (EN.Lang) and of the link button's frames (ButtonFrame).
	/// </summary>
	public enum KEY
	{
		_GDPR_Frame_Normal,
		_GDPR_Frame_Pressed,
		_GDPR_Frame_Selected,
		_GDPR_Frame_Disabled,
		_GDPR_Privacy_Link
	}
}
