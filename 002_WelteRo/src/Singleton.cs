/// <summary>
/// Exposes one shared T, built by new T() when the type initializes, through Instance.
/// </summary>
public class Singleton<T> where T : new()
{
    protected static readonly T ms_Instance = new T();

    protected Singleton()
    {

    }

    public static T Instance
    {
        get
        {
            return ms_Instance;
        }
    }
}
