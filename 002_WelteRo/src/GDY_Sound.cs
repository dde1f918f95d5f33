/*
 * Plays the game's voice lines, effects and background music through a shared instance that is
 * created on first use. Card plays and passes are turned into a SoundTypeGDY value. That value
 * becomes a clip name either through the gendered Man_/Woman_ pattern or through GetComSound's
 * fixed table, and the name then goes to AudioController. Background music goes through
 * SoundManager instead, and the last chosen track is remembered so that a later Music_None request
 * can resume it. Every playback is dropped while the player is in this game's scene but its main
 * UI instance is absent.
 */
using System;
using UnityEngine;

public class GDY_Sound
{
    /// <summary>
    /// Created on the first Instance access and kept for the rest of the run.
    /// </summary>
    private static GDY_Sound m_Instance = null;

    public static GDY_Sound Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GDY_Sound();
            }
            return m_Instance;
        }
    }

    public GDY_Sound()
    {
    }


    /// <summary>
    /// The clip name is Man_ or Woman_ plus the enum's integer value. Only bGender 1 selects the
    /// male set, and any other value selects the female one. For example, a type whose value is 3
    /// with gender 1 gives Man_3.
    /// </summary>
    public void PlaySexSound(SoundTypeGDY type, int bGender)
    {
        string sName = string.Empty;
        int nType = (int)type;
        if (bGender == 1)//男
        {
            sName = string.Format("Man_{0}", nType);
        }
        else//女
        {
            sName = string.Format("Woman_{0}", nType);
        }
        PlaySoune_SK(sName);
    }

    public void PlayComSound(SoundTypeGDY type)
    {
        PlaySoune_SK(GetComSound(type));
    }

    /// <summary>
    /// Types without a case, including the gendered voice types, yield an empty string.
    /// PlaySoune_SK and PlayMusic_SK treat that as nothing to play.
    /// </summary>
    private string GetComSound(SoundTypeGDY type)
    {
        string sName = string.Empty;
        switch (type)
        {
            case SoundTypeGDY.Sound_Win:
                sName = "victory";
                break;
            case SoundTypeGDY.Sound_Fail:
                sName = "fail";
                break;
            case SoundTypeGDY.Sound_Player_Ready:
                sName = "player_ready";
                break;
            case SoundTypeGDY.Sound_Player_Leave:
                sName = "player_leave";
                break;
            case SoundTypeGDY.Sound_Player_Enter:
                sName = "player_enter";
                break;
            case SoundTypeGDY.Sound_Card_Out:
                sName = "card_out";
                break;
            case SoundTypeGDY.Sound_Card_Deal:
                sName = "deal_card";
                break;
            case SoundTypeGDY.Sound_Card_Click:
                sName = "card_click";
                break;
            case SoundTypeGDY.Sound_Button_Click:
                sName = "button_click";
                break;
            case SoundTypeGDY.Sound_Clock:
                sName = "clock";
                break;
            case SoundTypeGDY.Sound_Double:
                sName = "double";
                break;
            case SoundTypeGDY.Sound_MenuClick:
                sName = "menuclick";
                break;
            case SoundTypeGDY.Sound_Face_zhuakuang:
                sName = "face_zhuakuang";
                break;
            case SoundTypeGDY.Sound_Face_duibuqi:
                sName = "face_duibuqi";
                break;
            case SoundTypeGDY.Sound_Face_xiexie:
                sName = "face_xiexie";
                break;
            case SoundTypeGDY.Sound_Face_ku:
                sName = "face_ku";
                break;
            case SoundTypeGDY.Sound_Face_xiao:
                sName = "face_xiao";
                break;
            case SoundTypeGDY.Sound_Face_jiong:
                sName = "face_jiong";
                break;
            case SoundTypeGDY.Sound_Face_yiwen:
                sName = "face_yiwen";
                break;
            case SoundTypeGDY.Sound_Face_deyi:
                sName = "face_deyi";
                break;
            case SoundTypeGDY.Sound_Face_shihua:
                sName = "face_shihua";
                break;
            case SoundTypeGDY.Sound_Bomb:
                sName = "bomb";
                break;
            case SoundTypeGDY.Sound_Bomb_Rocket:
                sName = "bomb_rocket";
                break;
            case SoundTypeGDY.Music_Free:
                sName = "music1";
                break;
            case SoundTypeGDY.Music_Play:
                sName = "music2";
                break;
            case SoundTypeGDY.Music_Bomb:
                sName = "music3";
                break;
        }
        return sName;
    }

    //出牌
    public void PlaySoundBomb(byte nCardType)
    {
        SoundTypeGDY type = SoundTypeGDY.None;
        // Card types 5 and 7 share the bomb effect, 9 gets the rocket effect, and any other type
        // plays nothing.
        switch (nCardType)
        {
            case 5:
            case 7:
                type = SoundTypeGDY.Sound_Bomb;
                break;
            case 9:
                type = SoundTypeGDY.Sound_Bomb_Rocket;
                break;
        }

        if (type == SoundTypeGDY.None)
            return;

        PlayComSound(type);
    }

    public void PlaySound_Pass(int sex)
    {
        // Range with int arguments excludes the maximum, so tmp runs from 0 to 399. Values 301–399
        // pick variant 1 (99 values), 201–300 variant 2, 101–200 variant 3, and 0–100 variant 4
        // (101 values).
        int tmp = UnityEngine.Random.Range(0, 400);

        SoundTypeGDY passType;
        if (tmp > 300)
        {
            passType = SoundTypeGDY.Sound_BuYao_1;
        }
        else if (tmp > 200)
        {
            passType = SoundTypeGDY.Sound_BuYao_2;
        }
        else if (tmp > 100)
        {
            passType = SoundTypeGDY.Sound_BuYao_3;
        }
        else
        {
            passType = SoundTypeGDY.Sound_BuYao_4;
        }

        PlaySexSound(passType, sex);
    }

    public void PlaySound_Big(int sex)
    {
        // tmp runs from 0 to 299. Values 201–299 pick variant 1, 101–200 variant 2, and 0–100
        // variant 3.
        int tmp = UnityEngine.Random.Range(0, 300);
        SoundTypeGDY passType;
        if (tmp > 200)
        {
            passType = SoundTypeGDY.Sound_DaNi_1;
        }
        else if (tmp > 100)
        {
            passType = SoundTypeGDY.Sound_DaNi_2;
        }
        else
        {
            passType = SoundTypeGDY.Sound_DaNi_3;
        }

        PlaySexSound(passType, sex);
    }

    public void PlaySoundCard(int sex, byte type, byte[] list, bool isYaPai)
    {
        if (list == null || list.Length == 0)
        {
            return;
        }

        bool bIsYaSha = false;
        SoundTypeGDY soundType = SoundTypeGDY.None;
        // nValue is the first card byte modulo 16, its low four bits. For example, 19 gives 3.
        int nValue = list[0] % 16;
        if (type == 1)
        {
            // Single cards cast the value straight to SoundTypeGDY, so enum values 0–15 must line
            // up with card values.
            soundType = (SoundTypeGDY)nValue;
        }
        else if (type == 2)
        {
            // A pair whose first card has value 14 or 15 takes its value from the second card
            // instead, which needs at least two bytes in list. The result is offset by 20, so a
            // second byte of 35 gives 3 and sound value 23.
            if (nValue == 14 || nValue == 15)
            {
                nValue = (list[1] % 16) + 20;
            }
            else
            {
                nValue += 20;
            }
            soundType = (SoundTypeGDY)(nValue);
            bIsYaSha = true;
        }
        else if (type == 3)
        {
            soundType = SoundTypeGDY.Sound_ShunZi;
            bIsYaSha = true;
        }
        else if (type == 4)
        {
            soundType = SoundTypeGDY.Sound_LianDui;
            bIsYaSha = true;
        }
        else if (type == 5 || type == 7)
        {
            soundType = SoundTypeGDY.Sound_ZhaDan;
        }
        else if (type == 9)
        {
            soundType = SoundTypeGDY.Sound_TianWang_Zha;
        }
        else
        {
            return;
        }

        // When the play beats an earlier one, pairs, straights and consecutive pairs play a random
        // Sound_DaNi line from PlaySound_Big instead of their own sound. Bombs and singles always
        // use their own sound.
        if (isYaPai && bIsYaSha)
        {
            PlaySound_Big(sex);
        }
        else
        {
            PlaySexSound(soundType, sex);
        }
    }

    /// <summary>
    /// Outside this game's scene playback is always allowed. The cast to UnityEngine.Object makes
    /// the null test use Unity's comparison, which also treats a destroyed instance as null.
    /// </summary>
    private bool IsCanPlay()
    {
        if (Player.Instance.m_SceneID == Define.m_SceneID_GDY)
        {
            if ((UnityEngine.Object)GDY_UI_Main.Instance == null)
                return false;
        }
        return true;
    }

    private void PlaySoune_SK(string name)
    {
        if (!IsCanPlay())
            return;

        if (string.IsNullOrEmpty(name))
            return;

        AudioController.Play(name);
    }

    public void PlayMusic_SK(SoundTypeGDY type)
    {
        // Music_None means resume. It uses the remembered track if there is one; otherwise it
        // picks Music_Free when m_SceneState is 0 and Music_Play in any other state.
        if (type == SoundTypeGDY.Music_None)
        {
            if (m_backgroundName == SoundTypeGDY.None)
            {
                if (Player.Instance.m_SceneState == 0)
                {
                    type = SoundTypeGDY.Music_Free;
                }
                else
                {
                    type = SoundTypeGDY.Music_Play;
                }
            }
            else
            {
                type = m_backgroundName;
            }
        }
        string sName = GetComSound(type);
        if (string.IsNullOrEmpty(sName))
            return;

        // The choice is stored before the IsCanPlay check. A track requested while playback is
        // blocked is therefore still what a later Music_None call resumes. An unmapped type
        // returns earlier and leaves the stored track unchanged.
        m_backgroundName = type;
        if (!IsCanPlay())
            return;

        SoundManager.Instance.PlayMusic(sName);
    }
    private SoundTypeGDY m_backgroundName = SoundTypeGDY.None;

    public void ResetVolume(LobbyResolveData.MsgType type, float music = 0.5f, float sound = 0.5f, int mute = 0)
    {
    }

}
