/// <summary>
/// Base of the game's plain (non-MonoBehaviour) singletons: the first read of Instance creates
/// the one object, reached as CSingleton&lt;X&gt;.Instance or X.Instance.
/// </summary>
public class CSingleton<T> where T : class, new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
