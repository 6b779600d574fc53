/*
 * Keeps one static instance per type T: each Awake stores its component, the last one winning, and
 * Instance searches with FindObjectOfType while none is stored or the stored one is destroyed.
 */
using UnityEngine;

/// <summary>
/// 单例:Awake 时登记,未登记时从场景中查找
/// </summary>
public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;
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

    protected void Awake()
    {
        instance = this as T;
    }
}

public class SingleMonoDontDestroyOnLoad<T> : SingleMono<T> where T : MonoBehaviour
{
    protected new void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
