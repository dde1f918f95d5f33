/*
 * Fills a help-list row for one skill from FishingSkillConfig: its name, help text, and an icon
 * loaded by the configured image name. It runs once at Start with the id set on the component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WelteRo
{
    public class Elem_HelpSkillItem : MonoBehaviour 
    {
        public int _nSkillID;
        public Text _lbName;
        public Text _lbContent;
        public Image _imgIcon;

        void Start()
        {
            Init(_nSkillID);
 
        }

        void Init(int nSkillID)
        {
            // An unknown id returns without logging, leaving the row as authored.
            if (!FishingSkillConfig.dic.ContainsKey(nSkillID))
            {
                return;
            }
            FishingSkillConfig fsc = FishingSkillConfig.dic[nSkillID];
            Loader.Instance.LoadRealSprite(Define.PathName_Fishing, Define.PathName_FishingSkillIcon + "/" + fsc.imgName, (Sprite s) =>
            {
                // A null sprite from the loader keeps the current icon.
                if (s != null)
                {
                    _imgIcon.sprite = s;
                }
            });
            _lbContent.text = fsc.skillHelp;

            _lbName.text = fsc.skillName;
        }
    }
}
