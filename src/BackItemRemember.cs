/*
 * SetNullOnce arms a one-shot flag; the next Enter then fires OnNullOpea and clears it, while an
 * unarmed Enter asks ViewManager to show the view named NormalName.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BackItemRemember : MonoBehaviour
{
    bool nullOpea;
    public string NormalName;
    public UnityEvent OnNullOpea;
    public void SetNullOnce()
    {
        nullOpea = true;
    }

    public void Enter()
    {
        if (nullOpea)
        {
            OnNullOpea.Invoke();
            nullOpea = false;//退回，关闭window后重置回null判定
        }
        else
        {
            ViewManager.Instance.ShowSingleView(NormalName);
        }
    }
}
