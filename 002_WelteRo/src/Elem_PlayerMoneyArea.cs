/*
 * Shows one player balance, chosen by _moneyType, as formatted text. It is read once at Start, so
 * later balance changes are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_PlayerMoneyArea : MonoBehaviour
{
    public PlayerMoneyType _moneyType;
    public Text _lbValue;
    // Use this for initialization
    void Start()
    {
        this.Init();
    }

    void Init()
    {
        // A money type with no case here leaves the label text untouched.
        switch (_moneyType)
        {
            case PlayerMoneyType.Coin:
                _lbValue.text = Define.GetFontText(Player.Instance.lUserScore,true,false);
                break;
            case PlayerMoneyType.Rmb:
                _lbValue.text = Define.GetFontText(Player.Instance.m_RmbNum,true,false);
                break;
            case PlayerMoneyType.Exchange:
                _lbValue.text = Define.GetFontText(Player.Instance.m_ExchangeNum,true,false);
                break;
        }
    }
}
