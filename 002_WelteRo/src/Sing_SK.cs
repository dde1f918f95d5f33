/// <summary>
/// Lazy, per-type singleton: the first read of Instance creates one T with its parameterless
/// constructor, and later reads return that same object.
/// </summary>
public class Sing_SK<T> where T : class, new()
{  
    static T _instance;

    public static T Instance
    {
        get
        {
            if (Sing_SK<T>._instance == null)
            {
                Sing_SK<T>._instance = new T();
            }

            return Sing_SK<T>._instance;
        }
    }
}
