/*
 * Shows the saved money and follows MoneyChange while enabled. A plain change rewrites the label.
 * A change with effect splits the gain into addCount steps, started everyDelta seconds apart, each
 * floating a number from posA to the label and then pulsing the new total. The label text serves
 * as the starting value, so it must hold a number when an effect begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour
{
    public Text text;
    Animator ani;
    private void Awake()
    {
        ani = GetComponent<Animator>();
    }
    private void OnEnable()
    {
        GameManager.SaveData sa = GameManager.Instance.saveData;
        // Fills the label first so that later effects can parse it.
        Sd_MoneyChange(false);
        sa.MoneyChange += Sd_MoneyChange;
    }

    private void OnDisable()
    {
        GameManager.SaveData sa = GameManager.Instance.saveData;
        sa.MoneyChange -= Sd_MoneyChange;
    }

    public Text effectText;//特效pref引用
    public Transform posA;
        [Space]
    public Text effectText2;

    public int addCount = 3;
    public float everyDelta = 0.5f;
    public float moveDuring = 0.5f;
    public float scaleDuring = 0.5f;
    public float scaleB_P = 1.5f;

    void Sd_MoneyChange(bool ShowEffect)
    {
        GameManager.SaveData sa = GameManager.Instance.saveData;
        if (ShowEffect)//显示额外特效
        {
            StartCoroutine(Process(sa.Money));
        }
        else
        {
            text.text = sa.Money.ToString();
        }
    }


    IEnumerator Process(int money)
    {
        var source = int.Parse(text.text);
        var sourceV = int.Parse(text.text);
        for (int i = 1; i < addCount; i++)
        {
            // Steps round up; going from 100 to 110 with addCount 3, the label shows 104, 107,
            // then 110, adding 4, 3 and 3.
            int r = Mathf.CeilToInt(Mathf.Lerp(source, money, (float)i / addCount));
            var add = r - sourceV;
            sourceV += add;
            StartCoroutine(ProcessP(add, r));
            yield return new WaitForSeconds(everyDelta);
        }
        {
            // The last step adds whatever remains, so the steps always sum to the target.
            var add = money - sourceV;
            StartCoroutine(ProcessP(add, money));
        }

    }

    IEnumerator ProcessP(int add, int r)
    {
        // Each step animates its own copy of effectText, and the template's position is where the
        // copy ends up.
        Text ins = Instantiate(effectText, effectText.transform.parent);
        ins.transform.localScale = effectText.transform.localScale;
        var posB = effectText.transform.position;
        var posAV = posA.position;
        ins.text = add.ToString();
        ins.gameObject.SetActive(true);
        var t = 0f;
        while (t < moveDuring)
        {
            yield return null;
            t += Time.deltaTime;
            ins.transform.position = Vector3.Lerp(posAV, posB, t / moveDuring);
            Color C = ins.color;
            // The copy fades in while it moves, and then the label takes this step's total.
            C.a = (t / moveDuring);
            ins.color = C;
        }
        text.text = r.ToString();
        Destroy(ins.gameObject);

        //调出最终位置的特效
        Text ins2 = Instantiate(effectText2, effectText2.transform.parent);
        ins2.transform.localScale = effectText2.transform.localScale;
        ins2.text = r.ToString();
        ins2.gameObject.SetActive(true);
        var t2 = 0f;
        Vector3 scaleA= ins2.transform.localScale;
        Vector3 scaleB = scaleA * scaleB_P;
        while (t2 < scaleDuring)
        {
            yield return null;
            t2 += Time.deltaTime;
            Color C = ins2.color;
            // The second copy shows the total, fades out and grows to scaleB_P times its size.
            C.a =1f - (t2 / scaleDuring);
            ins2.color = C;
            ins2.transform.localScale = Vector3.Lerp(scaleA, scaleB, t2 / scaleDuring);
        }
        Destroy(ins2.gameObject);
    }

    [ContextMenu("TestE")]
    public void TestE()
    {
        GameManager.Instance.saveData.MoneyAddWithEffect(10);
    }

}
