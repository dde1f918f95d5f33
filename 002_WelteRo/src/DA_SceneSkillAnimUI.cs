/*
 * Plays short-lived scene effects and keeps each one in a shared list. The effects are smoke, a
 * red-screen flash, a flying card, a card swap and card-type explosions. Each effect wraps a
 * loaded or cloned object in a DA_SceneEffect with a lifetime. Update ticks every effect and shuts
 * down and removes any that report they are finished. Prefab loads run through callbacks, so a
 * loaded effect joins the list only when its callback runs. PlayCardTypeEffect only stores its
 * arguments, and Update plays them 0.1 s later through PlaySkill.
 */
using DG.Tweening;
using DRAVOLIN.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DA_SceneSkillAnimUI
{
    /// <summary>
    /// Arguments saved by PlayCardTypeEffect and replayed by Update once m_DeleayTime runs out; a
    /// second call within the delay overwrites the first.
    /// </summary>
    private byte m_AnimType;
    private Transform m_ParentTrans;
    private float m_LifeTime;
    private bool m_bMySelf;
    private float m_DeleayTime;
    private List<DA_SceneEffect> m_SkillList = new List<DA_SceneEffect>();
    public void Update(float deltaTime)
    {
        for (int i = 0; i < m_SkillList.Count; ++i)
        {
            DA_SceneEffect Skill = m_SkillList[i];
            // A false return from the effect's Update means its life is over, so it is shut down
            // before it leaves the list.
            if (!Skill.Update(deltaTime))
            {
                Skill.ShutDown();
                Utility.ListRemoveAt(m_SkillList, i);
            }
        }

        // Pending card-type effect: the countdown fires PlaySkill once, on the frame it crosses
        // zero, and then stays at or below zero until PlayCardTypeEffect sets it again.
        if (m_DeleayTime > 0)
        {
            m_DeleayTime -= deltaTime;
            if (m_DeleayTime <= 0)
            {
                PlaySkill(m_AnimType, m_ParentTrans, m_LifeTime);
            }
        }
    }

    /// <summary>
    /// 出现烟雾
    /// </summary>
    public void PlayChuChangYanWu(Transform ParentTrans)
    {
        Loader.Instance.LoadPrefab(Define.PathName_Common, "UI_Effect/yanwu", (obj)
           =>
        {
            // The smoke prefab is centred on the parent, its first child is drawn at sorting order
            // 120, and its animation state "an" is played. The effect is then listed with a 0.8 s
            // life.
            DA_SceneEffect Skill = new DA_SceneEffect();
            obj.transform.SetParent(ParentTrans);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SpriteRenderer renderer = obj.transform.GetChild(0).GetComponent<SpriteRenderer>();
            renderer.sortingOrder = 120;
            Animator anim = obj.transform.GetChild(0).GetComponent<Animator>();
            anim.Play("an");
            Debug.Log("播放烟雾");

            Skill.m_BaseObject = obj;
            Skill.m_LifeTime = 0.8f;

            m_SkillList.Add(Skill);
        });
    }

    public void PlayRedScreenEft()
    {
        Loader.Instance.LoadPrefab("DaDaA", "jisu/jineng_jisu", (item)=>
        {
            DA_SceneEffect skill = new DA_SceneEffect();
            skill.m_BaseObject = item;
            // Parented under the second UGUIManager panel rather than a caller-given transform.
            skill.m_BaseObject.transform.SetParent(UGUIManager.Instance._Pannels[1]);
            skill.m_BaseObject.transform.localPosition = Vector3.zero;
            skill.m_BaseObject.transform.localScale = Vector3.one;
            item.SetActive(true);
            skill.m_LifeTime = 0.8f;

           var efCtr = item.GetComponent<WelteRo.Elem_JiSuEffect>();
            efCtr.PlayAnim(1.2f);


            m_SkillList.Add(skill);

        });
    }

    /// <summary>
    /// 换牌卡片飞行动画
    /// </summary>
    public void PlayTakeCardMoveCardAnim(int ImageIndx,Transform ParentTrans,GameObject go,Vector2 pos,Vector3 endPos, float lifeTime,float Delay)
    {
        DA_SceneEffect Skill = new DA_SceneEffect();
        // Unlike the other effects, the card is cloned synchronously from the given object, so it
        // joins the list within this call.
        Skill.m_BaseObject = GameObject.Instantiate(go);
        Skill.m_BaseObject.transform.SetParent(ParentTrans);
        Skill.m_BaseObject.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
        Skill.m_BaseObject.GetComponent<RectTransform>().anchoredPosition = pos;
        Skill.m_LifeTime = lifeTime;

        Image CardGo = Skill.m_BaseObject.GetComponent<Image>();
        CardGo.overrideSprite = Define.GetCardSprite(ImageIndx);

        //移动
        Tweener _tweener = Skill.m_BaseObject.transform.DOLocalMove(endPos, lifeTime-Delay, false);
        CardGo.DOFade(0.0f, lifeTime - Delay).SetDelay(Delay).SetEase(Ease.InCirc);
        //设置延迟
        _tweener.SetDelay(Delay);
        //移动完毕回调
        _tweener.OnComplete(TakeCardMoveCardOnComplete);
        m_SkillList.Add(Skill);
    }
    /// <summary>
    /// 换牌卡片飞行动画回调
    /// </summary>
    private void TakeCardMoveCardOnComplete()
    {
        Singleton<DA_SceneSoundPlay>.Instance.PlayCommonSound(DA_SoundType.Sound_Common_Take_Card);
    }
    /// <summary>
    /// 换牌动画
    /// </summary>
    public void PlayTakeCardEft(Transform ParentTrans)
    {
        Loader.Instance.LoadPrefab("DaDaA", "Skill/replace_card", (item) =>
        {
            DA_SceneEffect skill = new DA_SceneEffect();
            skill.m_BaseObject = item;
            skill.m_BaseObject.transform.SetParent(ParentTrans);
            skill.m_BaseObject.transform.localScale = Vector3.one;
            skill.m_BaseObject.transform.localPosition = Vector3.zero;
            skill.m_LifeTime = 2.0f;
            // When this 2 s effect is shut down, ReplaceCardCompare restores the default sibling
            // order of the play UI.
            skill.onShutDownEvent = ReplaceCardCompare;

            m_SkillList.Add(skill);
        });
    }
    /// <summary>
    /// 播放卡牌类型
    /// </summary>
    public void PlayCardTypeEffect(Transform ParentTrans,byte Type, float lifeTime,bool bMyself=false)
    {
        m_AnimType = Type;
        m_ParentTrans = ParentTrans;
        m_bMySelf = bMyself;
        m_LifeTime = lifeTime;
        // Playback is deferred: Update calls PlaySkill with these values after 0.1 s.
        m_DeleayTime = 0.1f;
    }

    /// <summary>
    /// 播放会动画
    /// </summary>
    public void PlaySkill(byte type, Transform ParentTrans, float lifeTime)
    {
        // The effect object is created before the load and captured by the callback, which fills
        // it in later.
        DA_SceneEffect skill = new DA_SceneEffect();
        Loader.Instance.LoadPrefab("DaDaA", GetEffectName(type), (go)=> 
        {
            skill.m_BaseObject = go;
            skill.m_BaseObject.transform.SetParent(ParentTrans,false);
            skill.m_BaseObject.transform.localPosition = Vector3.zero;
            skill.m_BaseObject.transform.localScale = Vector3.one;
            skill.m_LifeTime = lifeTime;

            switch (type)
            {
                // Types 5 and 6 share the dragon prefab and differ only in which child (1 or 2) is
                // switched on.
                case 5://处理变化的炸弹
                    skill.m_BaseObject.transform.GetChild(1).gameObject.SetActive(true);
                    break;
                case 6://处理变化的炸弹
                    skill.m_BaseObject.transform.GetChild(2).gameObject.SetActive(true);
                    break;
                case 7:
                case 8:
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                    // Types 7 to 15 copy an icon from the second panel's second child, indexed by
                    // type - 7. For example, type 9 takes the sprite of child 2.
                    skill.m_BaseObject.transform.GetChild(1).GetChild(0).GetComponent<SpriteRenderer>().sprite = UGUIManager.Instance._Pannels[1].GetChild(1).GetChild(type - 7).GetComponent<Image>().sprite;
                    break;
            }

            m_SkillList.Add(skill);
        });
    }

    /// <summary>
    /// Maps a card-type code to the prefab path PlaySkill loads, matching the groups PlaySkill's
    /// switch handles.
    /// </summary>
    private string GetEffectName(byte type)
    {
        string name = string.Empty;
        switch (type)
        {
            case 5://处理变化的炸弹
            case 6://处理变化的炸弹
                name = "Skill/Skill_dragon";
                break;
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 13:
            case 14:
            case 15:
                name = "Skill/Skill_blast_dadaA";
                break;
        }

        return name;
    }

    private void ReplaceCardCompare()
    {
        // Used as the shutdown callback of the card-swap effect.
        Singleton<DA_SceneUIMgr>.Instance.SetPlayUISiblingDefault();
    }

}
