/// <summary>
/// A plain lazy singleton: the one instance is made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T instance;

	public static T Instance
	{
		get { return instance ?? (instance = new T()); }
	}
}
