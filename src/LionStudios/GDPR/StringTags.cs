namespace LionStudios.GDPR
{
	/// <summary>
	/// How a privacy link's label joins the current text: None appends it, Separator starts a new bulleted string.
	/// </summary>
	public enum StringTags
	{
		None,
		Separator
	}
}
