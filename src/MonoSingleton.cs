using UnityEngine;

// One live component of its type: Instance is the awoken one or, when there is none, a new object
// that holds a fresh one.
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake() {
        instance = (T)this;
        Init();
    }

    protected virtual void Init() {
    }
}
