using UnityEngine;

/// <summary>
/// Base of the Templete singletons: Instance finds the live one or makes a GameObject named after it,
/// kept across level loads.
/// </summary>
public class TempleteSingletonBase<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    GameObject singleton = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(singleton);
                    _instance = singleton.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
