/*
 * Creates one shared instance of T on first access to Instance; T needs a public parameterless
 * constructor.
 */
using System;

public class Singleton<T> where T : class, new()
{
    protected static T _sInstance;

    public static T Instance
    {
        get
        {
            if (_sInstance == null)
                _sInstance = Activator.CreateInstance<T>();//new T()
            return _sInstance;
        }
    }
}
