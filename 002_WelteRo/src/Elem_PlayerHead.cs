/*
 * Fills a player header once at Start from the Player singleton. It sets the nickname, shows one
 * of two face images chosen by gender, and sets up a VIP badge. Nothing here refreshes it later.
 */
using UnityEngine;
using UnityEngine.UI;

public class Elem_PlayerHead : MonoBehaviour
{
    public Text _lbName;
    public Image _iFace0;
    public Image _iFace1;
    public Image _iVip;

    void Start()
    {
        this.Init();
    }
    private void Init()
    {

        _lbName.text = Player.Instance.szNickName;

        // Gender 1 shows the second face image; any other value shows the first.
        if (Player.Instance.cbGender == 1)
        {
            _iFace0.gameObject.SetActive(false);
            _iFace1.gameObject.SetActive(true);
        }
        else{
            _iFace0.gameObject.SetActive(true);
            _iFace1.gameObject.SetActive(false);
        }	
        if (Player.Instance.VIP_ResidueTime > 0)
        {
            // Only levels 1 to 10 load a badge. With time remaining but a level outside that
            // range, the icon keeps whatever sprite and colour it already had.
            if (Player.Instance.VIP_Level>0 && Player.Instance.VIP_Level < 11)
            {
                Global.Instance.NumList.FindVipTip(Player.Instance.VIP_Level, (Sprite icon) =>
                {
					this._iVip.sprite = icon;
					this._iVip.color = new Color(1, 1, 1, 1);
                }	
			);
            } 
        } 
        else
        {
            this._iVip.color = new Color(1, 1, 1, 0);
        }
    }
}
