using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance returns the live object: one the scene already holds is found
/// and returned as it is (its own Start calls Init); otherwise a new object is made and its Init runs
/// once. A destroyed instance (after a scene change) is looked up or made again.
/// </summary>
public class MonoSingletonBase<T> : MonoBehaviour where T : MonoSingletonBase<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
                if (!_instance)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    _instance.Init();
                }
            }
            return _instance;
        }
    }

    // Set-up hook for subclasses; the base has nothing to set up.
    public virtual void Init()
    {
    }
}
