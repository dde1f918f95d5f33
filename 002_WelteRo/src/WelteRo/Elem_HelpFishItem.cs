/*
 * Fills a help-list row for one fish from FishConfig: its name, a multiplier label and an icon
 * loaded by id through Loader. Start uses the id set on the component.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace WelteRo
{
    public class Elem_HelpFishItem : MonoBehaviour 
    {
        public int _nFishId;
        public Text _lbName;
        public Text _lbMulti;
        public Image _imgIcon;
        void Start()
        {
            Init(_nFishId);
        }

        public void Init(int nFishId)
        {
            // Unknown ids log an error and leave the row untouched.
            if (!FishConfig.dic.ContainsKey(nFishId))
            {
                Debug.LogError("<color=red>[Error]</color>---没有鱼配置：" + nFishId);
                return;
            }
            FishConfig fc = FishConfig.dic[nFishId];
            // The icon path is the fish icon folder, a slash, the icon prefix and the id. A null
            // sprite from the loader leaves the current one.
            Loader.Instance.LoadRealSprite(Define.PathName_Fishing, Define.PathName_FishIcon + "/" + Define.Prefix_FishIcon + nFishId, (Sprite s) =>
            {
                if (s != null)
                {
                    _imgIcon.sprite = s;
                }
            });
            // A multiple of 0 leaves the label empty; otherwise, for example, 20 shows "20倍".
            if (fc.multiple != 0)
            {
                _lbMulti.text = fc.multiple + "倍";
            }
            else
            {
                _lbMulti.text = String.Empty;
            }
            
            _lbName.text = fc.name;
        }
    }
}
