/*
 * Components get a static Instance set in Awake, and their object persists across scene loads
 * unless _isDestory is set.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {
    [SerializeField] bool _isDestory = false;
    public static T Instance;

    public virtual void Awake() {
        Instance = this as T;
        if (!_isDestory)
            DontDestroyOnLoad(gameObject);
    }
}
