/*
 * Shows a player's avatar as a downloaded picture or a gender default, plus nickname and VIP
 * badge. Init picks the picture source, falling back to the gender face when no usable URL is
 * given or the object is inactive; downloaded sprites go into a dictionary shared by every
 * instance, keyed by URL. Reset hides all images and drops the click callback so the widget can be
 * reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DRAVOLIN.UI;
using UnityEngine;
using UnityEngine.UI;

public class Elem_PlayerFace : MonoBehaviour
{
    /// <summary>
    /// When the shared cache holds more than this many sprites, it is emptied completely before the
    /// next entry is added.
    /// </summary>
    const int MaxFaceSpriteCountInDic = 50;

    public Image _faceMale;
    public Image _faceFemale;
    public Image _faceUseURL;

    public Image _vipIcon;

    public Text _lbNickName;

    Sprite _spFaceURL;

    Action _actionClickFace;

    static Dictionary<string, Sprite> dictFaceSprite = new Dictionary<string, Sprite>();

    public void Reset()
    {
        ActiveImg(_faceMale, false, true);
        ActiveImg(_faceFemale, false, true);
        ActiveImg(_faceUseURL, false, true);
        ActiveImg(_vipIcon, false, true);
        StopAllCoroutines();
        SetNickName(string.Empty);
        _spFaceURL = null;
        _actionClickFace = null;
    }

    public void Init(string strNickName, int nGender, string strFaceURL = "", Action actionClickFace = null, bool bLeft = true)
    {
        // A download still pending for an earlier player must not overwrite this face.
        StopAllCoroutines();
        _actionClickFace = actionClickFace;
        SetNickName(strNickName);

        // Trailing NUL characters are removed before the URL length is tested.
        strFaceURL = strFaceURL.TrimEnd('\0');

        // URLs of five characters or fewer count as none. When the face is inactive, a coroutine
        // cannot start on it, so the gender face is shown instead.
        if (strFaceURL.Length > 5 && _faceUseURL != null)
        {
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(SetFaceUseURL(strFaceURL, nGender));
            }
            else
            {
                SetFaceNormal(nGender, bLeft);
            }
        }
        else
        {
            SetFaceNormal(nGender, bLeft);
        }
        SetVip();
    }

    public void OnBnClickFace()
    {
        if (_actionClickFace != null)
        {
            _actionClickFace();
        }
    }

    IEnumerator SetFaceUseURL(string strURL, int nDefaultGender)
    {
        // The URL image is shown at once, keeping its previous sprite until the new one is ready.
        ActiveImg(_faceMale, false);
        ActiveImg(_faceFemale, false);
        ActiveImg(_faceUseURL, true);
        if (dictFaceSprite.ContainsKey(strURL))
        {
            _spFaceURL = dictFaceSprite[strURL];
        }
        else
        {
            WWW www = new WWW(strURL);
            yield return www;
            try
            {
                // Checked again after the wait, since another face may have cached the same URL
                // meanwhile.
                if (dictFaceSprite.ContainsKey(strURL))
                {
                    _spFaceURL = dictFaceSprite[strURL];
                }
                else
                {
                    // One texture is made from the bytes; a failed download or data that is no image
                    // falls back to the gender face below and is not cached.
                    Texture2D texture = new Texture2D(2, 2);
                    if (!texture.LoadImage(www.bytes))
                    {
                        throw new Exception(www.error);
                    }
                    _spFaceURL = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                    if (dictFaceSprite.Count > MaxFaceSpriteCountInDic)
                    {
                        dictFaceSprite.Clear();
                    }
                    dictFaceSprite.Add(strURL, _spFaceURL);
                }
            }
            catch (Exception ex)
            {
                Debug.LogWarning("<color=orange>[Warning]</color>---获取头像失败，使用性别头像:" + strURL + ", " + ex.Message);
                // The fallback uses the default unmirrored layout, whatever bLeft Init received.
                SetFaceNormal(nDefaultGender);
                yield break;
            }
        }
        _faceUseURL.sprite = _spFaceURL;
    }

    void SetFaceNormal(int nGender, bool bLeft = true)
    {
        ActiveImg(_faceUseURL, false, bLeft);
        // Gender 1 shows the male face; any other value shows the female face.
        if (nGender == 1)
        {
            ActiveImg(_faceMale, true, bLeft);
            ActiveImg(_faceFemale, false, bLeft);
        }
        else
        {
            ActiveImg(_faceMale, false, bLeft);
            ActiveImg(_faceFemale, true, bLeft);
        }
    }

    void ActiveImg(Image img, bool bEnable, bool bLeft = true)
    {
        if (img == null)
        {
            return;
        }
        img.gameObject.SetActive(bEnable);
        // Passing false mirrors the image by turning it 180 degrees around Y; passing true leaves
        // its current rotation unchanged.
        if (!bLeft)
        {
            img.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
        }
    }

    void SetNickName(string strName)
    {
        if (_lbNickName == null)
        {
            return;
        }
        _lbNickName.text = strName;
    }

    void SetVip()
    {
        if (_vipIcon == null)
        {
            return;
        }
        // Reset hides the badge object; its color alone shows or hides the badge from here on.
        ActiveImg(_vipIcon, true);
        // The badge follows the VIP state of Player.Instance, not of the player this face shows.
        // With time left and a level from 1 to 10 the sprite loads and the badge turns opaque;
        // with time left but another level the color is left as it was; with no time left the
        // badge turns transparent.
        if (Player.Instance.VIP_ResidueTime > 0)
        {
            if (Player.Instance.VIP_Level > 0 && Player.Instance.VIP_Level < 11)
            {
                Global.Instance.NumList.FindVipTip(Player.Instance.VIP_Level, (icon) =>
                {
                    _vipIcon.sprite = icon;
                    _vipIcon.color = new Color(1, 1, 1, 1f);
                });
            }
        }
        else
        {
            _vipIcon.color = new Color(1, 1, 1, 0);
        }
    }
}
