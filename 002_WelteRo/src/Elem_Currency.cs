/*
 * Shows a money amount as text produced by Define.GetFontText; Init only sets the value.
 */
using UnityEngine;
using UnityEngine.UI;


public class Elem_Currency : MonoBehaviour
{
    //记钱数的部件
    public Image _moneyIcon;
    public Text _moneyValue;

    public void Init(int nValue)
    {
        SetValue(nValue);
    }

    public void SetValue(int nValue)
    {
        _moneyValue.text = Define.GetFontText(nValue,true,false);
    }
}
