namespace LionStudios.GDPR
{
	/// <summary>
	/// Whether GDPR applies to the player, as the game learns it at start.
	/// </summary>
	public enum UserStatus
	{
		Applies,
		DoesNotApply,
		Unknown
	}
}
