public class Singleton<T> where T : new()
{
    public string Name;

    protected Singleton()
    {
        Name = typeof(T).Name;
    }

    private static readonly object _lock = new object();

    public static bool Exists
    {
        get { return _instance != null; }
    }

    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        T t = default(T);
                        _instance = (t == null) ? new T() : default(T);
                    }
                }
            }
            return _instance;
        }
    }
}
