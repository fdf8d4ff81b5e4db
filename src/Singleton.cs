using UnityEngine;

/// <summary>
/// Base for a script that lives once in the scene; Instance is that live script, found rather than
/// created.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
