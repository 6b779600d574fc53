/*
 * Opens the view whose GameObject name matches and fires toClose on every other view; if none
 * matches, all of them are told to close.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewManager : SingleMono<ViewManager>
{
    [ArrayEx]
    public Animator[] SingleViews;
    public void ShowSingleView(string name)
    {
        foreach (var item in SingleViews)
        {
            if (item.name == name)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.SetTrigger("toClose");
            }
        }
    }

}
