/*
 * Each Show clones the prefab under the prefab's parent, sets the child Text and activates the
 * copy; nothing here removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowInfo :SingleMono<ShowInfo>
{
    public GameObject perfab;

    public void Show(string info)
    {
        GameObject ins = GameObject.Instantiate(perfab);
        ins.GetComponentInChildren<Text>().text = info;
        ins.transform.SetParent(perfab.transform.parent);
        ins.transform.localScale = Vector3.one;
        ins.transform.localPosition = Vector3.one;
        ins.SetActive(true);
    }
    [ContextMenu("Test")]
    public void Test()
    {
        Show("SSS");
    }
}
