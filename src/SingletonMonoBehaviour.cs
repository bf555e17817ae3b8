/*
 * Gives each derived type a static Instance claimed by the first object to wake; a later duplicate
 * logs an error and destroys its own game object.
 */
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
    public static T Instance { get; private set; }
    
    protected virtual void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Duplicate instance of " + name);
            Destroy(gameObject);
            return;
        }
        Instance = (T)this;
    }

    private void OnDestroy()
    {
        // This check stops a destroyed duplicate from clearing the registered instance.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
