using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the live, active T of the scene, found again once a
/// scene change has destroyed the one it held.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }

            return _instance;
        }
    }
}
