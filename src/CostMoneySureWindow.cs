/*
 * Show activates the window, displays the price and keeps the callback; Sure runs the most
 * recently stored callback and does not close the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CostMoneySureWindow : MonoBehaviour
{
    public System.Action ac;
    public Text moneyText;

    public void Show(int MoneyShow,System.Action func)
    {
        gameObject.SetActive(true);
        moneyText.text = MoneyShow.ToString();
        ac = func;
    }

    public void Sure()
    {
        ac();
    }
}
