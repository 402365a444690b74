using UnityEngine;

/// <summary>
/// Base of the game's scene singletons. Awake registers the object; before that, Instance looks
/// for one in the scene (inactive ones too) and creates a new GameObject holding T only when
/// none exists.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
