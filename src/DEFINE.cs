/// <summary>
/// Shared display formats.
/// </summary>
public static class DEFINE
{
	/// <summary>
	/// A whole number with thousands separators, e.g. 12345 shows as "12,345".
	/// </summary>
	public const string POINT_FORMAT = "{0:#,0}";
}
