/*
 * Redeems a 10-character code: the first 4 characters must equal a CodeStr head, and the other 6
 * must parse to an int within its inclusive range. Each head pays its moneyReward once per save,
 * since the head itself is stored as used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SecretCode : MonoBehaviour
{
    [System.Serializable]
    public class CodeStr
    {
        public string head;
        //例如[1001..1000]
        public Vector2Int range;
        public int moneyReward;
    }

    public CodeStr[] codeStrs;

    public void EnterCode(InputField text)
    {
        string value = text.text;

        if (value.Length==0)
        {
            ShowInfo.Instance.Show("请输入兑换码");
            return;
        }
        if (value.Length != 10)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }

        string inHead = value.Substring(0, 4);
        var have = codeStrs.FirstOrDefault(q => q.head == inHead);

        if (have==null)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }
        int numV;
        // With head HEAD and range 1000..1999, for example, HEAD001500 parses 001500 to 1500 and
        // passes.
        if (!int.TryParse(value.Substring(4), out numV))
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }

        if (numV>have.range.y||numV<have.range.x)
        {
            ShowInfo.Instance.Show("兑换码错误");
            return;
        }

        GameManager.SaveData sa = GameManager.Instance.saveData;

        // Any second code with the same head is refused, even when its number differs.
        if (sa.secretCodeUsed.Contains(inHead))
        {
            ShowInfo.Instance.Show("已使用该类型兑换码");
            return;
        }

        sa.secretCodeUsed.Add(inHead);
        sa.MoneyAddWithEffect(have.moneyReward);
        sa.Save();
        ShowInfo.Instance.Show($"取得了{have.moneyReward}金币");
    }
}
