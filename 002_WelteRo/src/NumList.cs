/*
 * Loads sprite sheets and materials through Loader's callbacks and caches the sprites in
 * integer-keyed dictionaries, which the Find methods read back. Init starts the shared loads, and
 * Init_BH and Init_GD add more for specific games. Every load finishes later in a callback, so a
 * Find call made before its sheet arrives returns null. Most sheet keys come from parsing each
 * sub-sprite's name. ProduceIconData uses FindProdeuceIcon through Global.Instance.NumList to get
 * its icon, and ShowRewardEffect shows a list of these items in an instantiated prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 暂时是存贮麻将信息
/// </summary>
public class NumList : MonoBehaviour
{
    /// <summary>
    /// Set only when LoadMaterial's callback runs, which also gives it the Gray shader; it keeps
    /// its inspector value until then, or for good if the load returns null.
    /// </summary>
    public Material m_Material_Gray;

    /// <summary>
    /// Set in the same way as m_Material_Gray, but with the BtnScal shader.
    /// </summary>
    public Material m_Material_Btn;

    /// <summary>
    /// Cache for LoadVipTalk: once it is non-null, later calls hand it straight to the callback
    /// without loading again.
    /// </summary>
    public SpriteAsset m_spriteAsset;

    //房间列表
    private Dictionary<int, Sprite> m_List_RoomIcon = new Dictionary<int, Sprite>();

    //商城列表
    private Dictionary<int, Sprite> m_List_ShopIcon = new Dictionary<int, Sprite>();

    //房卡列表
    private Dictionary<int, Sprite> m_List_RoomCardIcon = new Dictionary<int, Sprite>();

    //Vip列表
    private Dictionary<int, Sprite> m_List_VipIcon = new Dictionary<int, Sprite>();

    /// <summary>
    /// Keyed by card number parsed from each sprite name, with "Card_B" stored at key 0.
    /// </summary>
    private Dictionary<int, Sprite> m_List_Card = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_BhBigCard = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_BhSmallCard = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_BhZhangImg = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_Game_Bg = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_Game_Icon = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_WinOrder = new Dictionary<int, Sprite>();

    private Dictionary<int, Sprite> m_List_ProdeuceIcon = new Dictionary<int, Sprite>();

    /// <summary>
    /// Temp maps like this link an expected texture name to the int key LoadSprite stores the
    /// sprite under; a loaded sprite whose texture name is not found here is dropped.
    /// </summary>
    private Dictionary<string, int> m_Temp_BhBigCard = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_BhSmallCard = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_BhzhangImg = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_TopIcon = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_Game_Bg = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_Game_Icon = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_WinOrder = new Dictionary<string, int>();

    private Dictionary<string, int> m_Temp_ProdeuceIcon = new Dictionary<string, int>();

    private Dictionary<int, Sprite> m_List_BH_RoomIcon = new Dictionary<int, Sprite>();

    private Dictionary<string, int> m_Temp_BH_RoomIcon = new Dictionary<string, int>();

    /// <summary>
    /// Filled on first use by FindVipTip; while it is empty, each FindVipTip call loads the sheet
    /// again.
    /// </summary>
    private Dictionary<int, Sprite> m_List_VipTip = new Dictionary<int, Sprite>();

    /// <summary>
    /// Each loader below returns at once and fills its dictionary when Loader calls back, so the
    /// order here does not fix the order in which they finish.
    /// </summary>
    public void Init()
    {
        Debug.Log("---------Start Init NumList!-------");
        //加载卡牌
        LoadCard();

        LoadMaterial();

        //商城图标
        LoadSprite_Shop();

        //VIP图标
        LoadSprite_VipIcon();

        //房卡图标
        LoadSprite_RoomCard();

        LoadSprite_Room();

        LoadSprite_ProdeuceIcon();

        LoadSprite_WinOrder();
    }

    /// <summary>
    /// 宝缓初始化
    /// </summary>
    public void Init_BH() 
    {
        // The two loads run independently; either set of sprites may be ready first.
        LoadBaohuanBtn();

        LoadBaohuangCard();
    }

    /// <summary>
    /// 贵单初始化
    /// </summary>
    public void Init_GD() 
    {
        // The loaded material only has its shader replaced here; no reference to it is kept in
        // this class.
        Loader.Instance.LoadMaterial("GuanDan", "wangzha", (m) => 
        {
            if (m == null)
            {
                return;
            }

            m.shader = Global.Instance.FindShader(ShaderType.Light);
        });
    }

    /// <summary>
    /// Loads one sprite and retries on a null result, decrementing count each time. With the
    /// default 3 it tries at most three times: 3 then 2 then 1, and the call with 0 returns without
    /// loading. After the last failure nothing is stored and no one is told.
    /// </summary>
    private void LoadSprite(string moduleName, string relativePath, Dictionary<string, int> temp, Dictionary<int, Sprite> list, int count = 3)
    {
        if (count <= 0)
        {
            return;
        }

        //调用一个异步方法加载纹理。 加载完毕后，调用Action方法 
        Loader.Instance.LoadSprite(moduleName, relativePath, (sprite_one) =>
        {
            if (sprite_one != null)
            {
                // The key comes from the sprite's texture name, so the texture must be named
                // exactly as the temp map expects.
                if (temp.ContainsKey(sprite_one.texture.name))
                {
                    list.Add(temp[sprite_one.texture.name], sprite_one);
                }
            }
            else
            {
                count--;

                LoadSprite(moduleName, relativePath, temp, list, count);
            }
        });
    }

    /// <summary>
    /// Same retry scheme as LoadSprite, but it returns the whole loaded array; fun runs only on a
    /// non-null array, so if every attempt fails fun is never called.
    /// </summary>
    public static void LoadMultipleSprite(string moduleName, string relativePath, System.Action<Object[]> fun, int count = 3)
    {
        if (count <= 0)
        {
            return;
        }

        //调用一个异步方法加载纹理。 加载完毕后，调用Action方法 
        Loader.Instance.LoadMultipleTexture(moduleName, relativePath, (sprite_one) =>
        {
            if (sprite_one != null)
            {
                fun(sprite_one);
            }
            else
            {
                count--;

                LoadMultipleSprite(moduleName, relativePath, fun, count);
            }
        });
    }

    private void LoadCard()
    {
        // Cleared at once, but refilled only when the callback runs, so FindCard returns null in
        // between.
        m_List_Card.Clear();

        LoadMultipleSprite("Common", "CompressIcon/normal_card", (objects) => 
        {
            for (int i = 0; i < objects.Length; i++)
            {
                // The array also holds an entry named like the sheet itself (LoadVipTalk shows
                // that entry is the Texture2D), so it is skipped here.
                if (objects[i].name == "normal_card")
                {
                    continue;
                }
                if (objects[i].name == "Card_B")
                {
                    m_List_Card.Add(0, objects[i] as Sprite);
                }
                else
                {
                    int index = 0;
                    // If the name does not parse, index stays 0, the same key as "Card_B";
                    // Dictionary.Add throws on a repeated key, so every sub-sprite name must map
                    // to a distinct key.
                    int.TryParse(objects[i].name.Trim(), out index);
                    m_List_Card.Add(index, objects[i] as Sprite);
                }
            }
        });
    }

    /// <summary>
    /// 加载宝缓按钮图
    /// </summary>
    private void LoadBaohuanBtn() 
    {
        m_List_BH_RoomIcon.Clear();

        LoadMultipleSprite("Lobby", "Hall/hall_bh_btn", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "hall_bh_btn")
                {
                    continue;
                }

                int index = 0;
                // The second piece after splitting the name on "_" is parsed as the key; a piece
                // that does not parse gives 0.
                string[] parent = Define.GetSplitStrArr(objects[i].name, "_");

                int.TryParse(parent[1].Trim(), out index);

                // Add needs unique keys, so two sprites whose names yield the same number would
                // throw.
                m_List_BH_RoomIcon.Add(index, objects[i] as Sprite);

            }
        });
    }

    /// <summary>
    /// 加载宝缓大小牌
    /// </summary>
    private void LoadBaohuangCard()
    {
        // Both maps are cleared before either load starts; each is refilled by its own callback.
        m_List_BhBigCard.Clear();
        m_List_BhSmallCard.Clear();

        //大牌
        LoadMultipleSprite("BaoHuang", "BigCard/bh_card_big", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "bh_card_big")
                {
                    continue;
                }
                // As with the common card sheet, the back sprite "Card_B" uses key 0 and the
                // others use their numeric names.
                if (objects[i].name == "Card_B")
                {
                    m_List_BhBigCard.Add(0, objects[i] as Sprite);
                }
                else
                {
                    int index = 0;
                    int.TryParse(objects[i].name.Trim(), out index);
                    m_List_BhBigCard.Add(index, objects[i] as Sprite);
                }
            }
        });

        //小牌
        LoadMultipleSprite("BaoHuang", "SmallCard/bh_card_small", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "bh_card_small")
                {
                    continue;
                }
                if (objects[i].name == "Card_B")
                {
                    m_List_BhSmallCard.Add(0, objects[i] as Sprite);
                }
                else
                {
                    int index = 0;
                    int.TryParse(objects[i].name.Trim(), out index);
                    m_List_BhSmallCard.Add(index, objects[i] as Sprite);
                }
            }
        });
    }

    /// <summary>
    /// 加载宝缓标示
    /// </summary>
    private void LoadBhzhangImg() 
    {
        m_Temp_BhzhangImg.Clear();
        m_List_BhZhangImg.Clear();
        string key = string.Empty;

        //从4 开始
        for (int i = 4; i < 11; i++)
        {
            key = i.ToString();
            string img = "zhangshu/" + key;//路径

            m_Temp_BhzhangImg.Add(key, i);

            LoadSprite("BaoHuang", img, m_Temp_BhzhangImg, m_List_BhZhangImg);
        }
    }

    private void LoadSprite_Shop()
    {
        m_List_ShopIcon.Clear();

        // Shop icons are keyed by the number in the second "_"-separated piece of each sprite
        // name.
        LoadMultipleSprite("Common", "CompressIcon/box", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "box")
                {
                    continue;
                }
                int index = 0;
                string[] parent = Define.GetSplitStrArr(objects[i].name, "_");

                int.TryParse(parent[1].Trim(), out index);

                m_List_ShopIcon.Add(index, objects[i] as Sprite);

            }
        });
    }

    private void LoadSprite_RoomCard()
    {
        m_List_RoomCardIcon.Clear();

        // Same naming rule as the shop sheet: the second "_"-separated piece is the key.
        LoadMultipleSprite("Common", "CompressIcon/roomcard", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "roomcard")
                {
                    continue;
                }
                int index = 0;
                string[] parent = Define.GetSplitStrArr(objects[i].name, "_");

                int.TryParse(parent[1].Trim(), out index);

                m_List_RoomCardIcon.Add(index, objects[i] as Sprite);

            }
        });
    }

    private void LoadSprite_VipIcon()
    {
        m_List_VipIcon.Clear();

        LoadMultipleSprite("Common", "Guanbo/vip", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "vip")
                {
                    continue;
                }
                int index = 0;
                // This sheet splits names on "p" rather than "_", and the second piece is parsed
                // as the VIP key.
                string[] parent = Define.GetSplitStrArr(objects[i].name, "p");

                int.TryParse(parent[1].Trim(), out index);

                m_List_VipIcon.Add(index, objects[i] as Sprite);
            }
        });
    }

    private void LoadSprite_Room()
    {
        m_List_RoomIcon.Clear();

        // Room button sprites use the same "_" naming rule, which FindRoom reads back.
        LoadMultipleSprite("Lobby", "Hall/room_btn", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "room_btn")
                {
                    continue;
                }

                int index = 0;
                string[] parent = Define.GetSplitStrArr(objects[i].name, "_");

                int.TryParse(parent[1].Trim(), out index);

                m_List_RoomIcon.Add(index, objects[i] as Sprite);
            }
        });
    }

    /// <summary>
    /// Builds the SpriteAsset on the first call and caches it. This load calls Loader directly with
    /// no retry, so on a null result fun is never called and m_spriteAsset stays null, and the next
    /// call tries again.
    /// </summary>
    public void LoadVipTalk(System.Action<SpriteAsset> fun)
    {
        if (m_spriteAsset == null)
        {
            Loader.Instance.LoadMultipleTexture("Common", "Guanbo/vip", (objects) =>
            {
                if (objects == null)
                {
                    return;
                }

                m_spriteAsset = ScriptableObject.CreateInstance<SpriteAsset>();

                List<SpriteAssetInfor> list_sprite = new List<SpriteAssetInfor>();
                for (int i = 0; i < objects.Length; i++)
                {
                    // The entry named "vip" is the sheet's texture and becomes texSource; every
                    // other entry is read as a Sprite.
                    if (objects[i].name == "vip")
                    {
                        Texture2D tex = objects[i] as Texture2D;
                        m_spriteAsset.texSource = tex;
                    }
                    else
                    {
                        SpriteAssetInfor info = new SpriteAssetInfor();

                        Sprite mSprite = objects[i] as Sprite;

                        // ID is the entry's position in the loaded array, not a running count, so
                        // the texture's slot leaves a gap: with the texture at position 0, sprites
                        // get IDs 1, 2, 3 and so on.
                        info.ID = i;
                        info.name = mSprite.name;
                        info.pivot = mSprite.pivot;
                        info.rect = mSprite.rect;
                        info.sprite = mSprite;

                        list_sprite.Add(info);
                    }
                }

                // The list is assigned only after the loop, so fun always receives a fully built
                // asset.
                m_spriteAsset.listSpriteAssetInfor = list_sprite;

                if (fun != null)
                {
                    fun(m_spriteAsset);
                }
            });
        }
        else
        {
            if (fun != null)
            {
                fun(m_spriteAsset);
            }
        }
    }

    private void LoadSprite_WinOrder()
    {
        m_List_WinOrder.Clear();
        m_Temp_WinOrder.Clear();

        // Keys 1 to 4: each path Public/WIN_ORDER_i is loaded separately, and the temp entry
        // "WIN_ORDER_i" must match the loaded sprite's texture name for it to be stored under key
        // i.
        for (int i = 1; i <= 4; i++)
        {
            string img = "Public/WIN_ORDER_" + i;//路径

            // The temp entry is added before the load starts, so it is in place whenever the
            // callback runs.
            m_Temp_WinOrder.Add("WIN_ORDER_" + i, i);

            LoadSprite("Common", img, m_Temp_WinOrder, m_List_WinOrder);
        }
    }

    //增加金币类型
    private void LoadSprite_ProdeuceIcon()
    {
        m_List_ProdeuceIcon.Clear();

        // Produce icons are keyed by the second "_"-separated piece of each name; FindProdeuceIcon
        // maps item types onto these keys.
        LoadMultipleSprite("Common", "CompressIcon/produce", (objects) =>
        {
            for (int i = 0; i < objects.Length; i++)
            {
                if (objects[i].name == "produce")
                {
                    continue;
                }
                int index = 0;
                string[] parent = Define.GetSplitStrArr(objects[i].name, "_");

                int.TryParse(parent[1].Trim(), out index);

                m_List_ProdeuceIcon.Add(index, objects[i] as Sprite);

            }
        });
    }

    /// <summary>
    /// Answers through fun: at once if the cache has entries, otherwise after the sheet loads. A
    /// missing level gives fun(null). If every load attempt fails, fun is never called.
    /// </summary>
    public void FindVipTip(int lev, System.Action<Sprite> fun)
    {
        if(fun == null)
        {
            return;
        }
        if(m_List_VipTip.Count == 0)
        {
            LoadMultipleSprite("Common", "CompressIcon/vip_tip", (objects) =>
            {
                for (int i = 0; i < objects.Length; i++)
                {
                    if (objects[i].name == "vip_tip")
                    {
                        continue;
                    }
                    int index = 0;

                    int.TryParse(objects[i].name.Trim(), out index);

                    // Unlike the other loaders, this one assigns through the indexer when a key
                    // already exists, so repeated keys overwrite instead of throwing. Overlapping
                    // calls made while the cache is still empty each start their own load.
                    if (m_List_VipTip.ContainsKey(index))
                    {
                        m_List_VipTip[index] = objects[i] as Sprite;
                    }
                    else
                    {
                        m_List_VipTip.Add(index, objects[i] as Sprite);
                    }
                }

                // lev is checked only after the whole sheet is stored, so the callback sees the
                // full set.
                if (m_List_VipTip.ContainsKey(lev))
                {
                    fun(m_List_VipTip[lev]);
                }
                else
                {
                    fun(null);
                }
            });
        }
        else
        {
            if (m_List_VipTip.ContainsKey(lev))
            {
                fun(m_List_VipTip[lev]);
            }
            else
            {
                fun(null);
            }
        }
    }

    /// <summary>
    /// 查找牌数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindCard(int index)
    {
        // Like every Find method below, this reads a cache filled asynchronously and returns null
        // for a missing key, including when the sheet has not loaded yet.
        if (!m_List_Card.ContainsKey(index))
        {
            return null;
        }
        return m_List_Card[index];
    }

    /// <summary>
    /// 查找宝缓大牌数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindCard_BhBig(int index)
    {
        if (!m_List_BhBigCard.ContainsKey(index))
        {
            return null;
        }
        return m_List_BhBigCard[index];
    }

    /// <summary>
    /// 查找宝缓小牌数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindCard_BhSmall(int index) 
    {
        if (!m_List_BhSmallCard.ContainsKey(index))
        {
            return null;
        }
        return m_List_BhSmallCard[index];
    }

    /// <summary>
    /// 查找标识数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindZhang(int index) 
    {
        if (!m_List_BhZhangImg.ContainsKey(index))
        {
            return null;
        }
        return m_List_BhZhangImg[index];
    }

    /// <summary>
    /// 查找Shop数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindShop(int index)
    {
        if (!m_List_ShopIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_ShopIcon[index];
    }

    /// <summary>
    /// 查找房间卡数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindRoomCard(int index)
    {
        if (!m_List_RoomCardIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_RoomCardIcon[index];
    }

    /// <summary>
    /// Keys here are the numbers parsed after "p" in the VIP sheet's sprite names.
    /// </summary>
    public Sprite FindVipIcon(int index)
    {
        if (!m_List_VipIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_VipIcon[index];
    }

    /// <summary>
    /// 查找宝缓大厅数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindBHRoom(int index) 
    {
        if (!m_List_BH_RoomIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_BH_RoomIcon[index];
    }

    /// <summary>
    /// 查找大厅数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindRoom(int index)
    {
        if (!m_List_RoomIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_RoomIcon[index];
    }

    /// <summary>
    /// 查找背景数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindGame_Bg(int index)
    {
        if (!m_List_Game_Bg.ContainsKey(index))
        {
            return null;
        }
        return m_List_Game_Bg[index];
    }

    /// <summary>
    /// 查找麻将图标
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public Sprite FindGame_Icon(int index)
    {
        if (!m_List_Game_Icon.ContainsKey(index))
        {
            return null;
        }
        return m_List_Game_Icon[index];
    }

    /// <summary>
    /// Valid keys are 1 to 4, set up by LoadSprite_WinOrder.
    /// </summary>
    public Sprite FindWinOrder(int index)
    {
        if (!m_List_WinOrder.ContainsKey(index))
        {
            return null;
        }
        return m_List_WinOrder[index];
    }

    /// <summary>
    /// Converts an item type to a fixed key in the produce sheet: jipaiqi_3h gives 3, and a type
    /// with no case keeps index 0, the same key as jingbi_2.
    /// </summary>
    public Sprite FindProdeuceIcon(ProduceIconType type)
    {
        int index = 0;
        switch (type)
        {
            case ProduceIconType.jingbi:
                {
                    index = 1;
                }
                break;
            case ProduceIconType.jingbi_2:
                {
                    index = 0;
                }
                break;
            // All three time-limited variants share one icon, key 3.
            case ProduceIconType.jipaiqi:
            case ProduceIconType.jipaiqi_3h:
            case ProduceIconType.jipaiqi_7h:
                {
                    index = 3;
                }
                break;
            case ProduceIconType.jiangbei:
                {
                    index = 5;
                }
                break;
            case ProduceIconType.xiaolaba:
                {
                    index = 4;
                }
                break;
            case ProduceIconType.yuanbao:
                {
                    index = 2;
                }
                break;
            case ProduceIconType.vip_value:
                {
                    index = 6;
                }
                break;
            case ProduceIconType.vip_30:
                {
                    index = 7;
                }
                break;
            default:
                break;
        }
        if (!m_List_ProdeuceIcon.ContainsKey(index))
        {
            return null;
        }
        return m_List_ProdeuceIcon[index];
    }

    /// <summary>
    /// Starts four independent material loads. Only the first two are stored in fields; the last
    /// two just get their shader set. A null result leaves that material untouched.
    /// </summary>
    private void LoadMaterial()
    {
        Loader.Instance.LoadMaterial(Define.PathName_Common, "GrayMaterial", (m) =>
        {
            if (m == null)
            {
                return;
            }
            m_Material_Gray = m;
            m_Material_Gray.shader = Global.Instance.FindShader(ShaderType.Gray);
        });

        Loader.Instance.LoadMaterial(Define.PathName_Common, "BtnLight", (m) =>
        {
            if (m == null)
            {
                return;
            }
            m_Material_Btn = m;
            m_Material_Btn.shader = Global.Instance.FindShader(ShaderType.BtnScal);
        });

        Loader.Instance.LoadMaterial(Define.PathName_Common, "liuguang", (m) =>
        {
            if (m == null)
            {
                return;
            }
            m.shader = Global.Instance.FindShader(ShaderType.FlowingLight);
        });

        Loader.Instance.LoadMaterial(Define.PathName_Common, "ready_guandan", (m) =>
        {
            if (m == null)
            {
                return;
            }

            m.shader = Global.Instance.FindShader(ShaderType.Light);
        });
    }

    /// <summary>
    /// Does nothing, and never calls action, when the list is null or empty or the prefab is
    /// missing. Otherwise action runs only after the Sure button is clicked.
    /// </summary>
    public void ShowRewardEffect(Transform parent, List<ProduceIconData> list, System.Action action = null)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        if (Global.Instance.PrefabManager.m_RewardEffect == null)
            return;

        GameObject effect = Instantiate(Global.Instance.PrefabManager.m_RewardEffect);
        effect.SetActive(true);
        effect.transform.SetParent(parent, false);
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localScale = Vector3.one;

        GameObject btnSure = effect.transform.FindChild("Image/Sure").gameObject;
        EventTriggerListener.Get(btnSure).onClick = (t) =>
        {
            // Destroy runs at the end of the frame, so detaching first takes the effect out of the
            // parent's hierarchy at once.
            effect.transform.SetParent(null);
            Destroy(effect);
            effect = null;
            if (action != null)
            {
                action();
            }
        };

        Transform butim = effect.transform.FindChild("Image/list");

        // The list area is 200 units wide per item and 150 high: 3 items give 600 by 150.
        butim.GetComponent<RectTransform>().sizeDelta = new Vector2(200 * list.Count, 150);

        // Only the prefab's existing children are used: with 5 children and 3 items, the first 3
        // are filled and the other 2 are hidden; items past the child count are not shown.
        for (int i = 0; i < butim.childCount; i++)
        {
            Transform one = butim.GetChild(i);
            if (i < list.Count)
            {
                one.gameObject.SetActive(true);

                Image iamge = one.FindChild("Image").GetComponent<Image>();

                // overrideSprite shows the icon without replacing the Image's own sprite, and
                // SetNativeSize then sizes the Image to that icon.
                iamge.overrideSprite = list[i].icon;
                iamge.SetNativeSize();

                // The label joins name, "x" and count, so an item with count 100 shows its name
                // followed by x100.
                one.FindChild("Text").GetComponent<Text>().text = list[i].name + "x" + list[i].count;
            }
            else
            {
                one.gameObject.SetActive(false);
            }
        }
    }
}

/// <summary>
/// A reward entry holding display data for ShowRewardEffect.
/// </summary>
public class ProduceIconData
{
    public ProduceIconType type;
    public Sprite icon;
    public string name;
    public int count;

    public ProduceIconData(ProduceIconType ptype, int num)
    {
        type = ptype;
        // GetNameByType gives an empty name for any type it has no case for.
        name = GetNameByType(type);
        count = num;
        // The icon is looked up once, here; if the produce sheet has not loaded yet it stays null,
        // because nothing updates it later.
        icon = Global.Instance.NumList.FindProdeuceIcon(type);
    }

    /// <summary>
    /// Maps each type to its display text. jingbi and jingbi_2 share one name, and the three
    /// jipaiqi types differ only in their duration text. Types with no case return string.Empty.
    /// </summary>
    public static string GetNameByType(ProduceIconType type) 
    {
        string name = string.Empty;
        switch (type)
        {
            case ProduceIconType.jingbi:
            case ProduceIconType.jingbi_2:
                {
                    name = "金币";
                }
                break;
            case ProduceIconType.xiaolaba:
                {
                    name = "小喇叭";
                }
                break;
            case ProduceIconType.jipaiqi:
                {
                    name = "记牌器(1天)";
                }
                break;
            case ProduceIconType.jipaiqi_3h:
                {
                    name = "记牌器(3小时)";
                }
                break;
            case ProduceIconType.jipaiqi_7h:
                {
                    name = "记牌器(7小时)";
                }
                break;
            case ProduceIconType.jiangbei:
                {
                    name = "奖杯";
                }
                break;
            case ProduceIconType.yuanbao:
                {
                    name = "元宝";
                }
                break;
            case ProduceIconType.vip_value:
                {
                    name = "VIP成长值";
                }
                break;
            case ProduceIconType.vip_30:
                {
                    name = "VIP月卡";
                }
                break;
        }
        return name;
    }
}
