/*
 * Bootstraps the game from one persistent object. Awake registers the singleton, caches UI
 * shaders, loads config tables and starts the global timer. StartLoad then runs a chain of
 * callbacks: it checks the version, reads the saved login data, and either finds or unpacks the
 * platform resources. It then loads the Message panel, wires up the manager components, and
 * finally shows the first-login panel or resumes the saved login. When a loading view exists under
 * Canvas_main, it shows tips and progress along the way, and other code reaches the shared
 * managers, shaders and sound through Global.Instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Inspector entry for one test login server: a flag to use it, plus its port and IP.
/// </summary>
[System.Serializable]
public class TextLogin
{
    /// <summary> 是否使用本地Login服务器 </summary>
    public bool _bUseTestLogin = false;
    /// <summary> 本地Login服务器端口 </summary>
    public int _nTestLoginPort;
    /// <summary> 本地Login服务器IP </summary>
    public string _strTestLoginIP = string.Empty;
}

public class Global : MonoBehaviour
{
    [HideInInspector]
    public GameObject MessagePanel;
    [HideInInspector]
    public SceneManager SceneManager;
    [HideInInspector]
    public NumList _NumList;
    [HideInInspector]
    public NetworkManager NetworkManager;
    [HideInInspector]
    public MessagerView Dialog;
    [HideInInspector]
    public ReadFileManager ReadFileManager;
    [HideInInspector]
    public LoginNameFile LoginFile;
    [HideInInspector]
    public SoundManager SoundManager;
    [HideInInspector]
    public SdkToIOS IOS;
    [HideInInspector]
    public PrefabManager PrefabManager;

    [HideInInspector]
    public UI_Hall m_UI_Hall = null;

    [HideInInspector]
    public BarcodeCam m_barcodeCam = null;

    [HideInInspector]
    public EnterGameByRoomCodeCtrl enterRoomCtrl = null;

    /// <summary> 本地账号登陆服务器列表 </summary>
    [Header("测试账号列表")]
    public List<TextLogin> _loginList = new List<TextLogin>();
    [Space(20)]
    public UmengTest Umeng;

    /// <summary>
    /// Lazily fetches and initializes the NumList on this object on first read. InitCom assigns it
    /// through the setter, which skips that Init, and WaitForStart then calls Init itself.
    /// </summary>
    public NumList NumList
    {
        get 
		{
			if (_NumList == null) 
			{
				_NumList = GetComponent<NumList> ();
                _NumList.Init();
			}
			return _NumList;
        }

		set { this._NumList = value; }
    }

    /// <summary>
    /// Shaders by type, filled by ShaderTest during Awake and read through FindShader.
    /// </summary>
    private Dictionary<ShaderType, Shader> m_ShaderList = new Dictionary<ShaderType, Shader>();

    private GameObject loadingPrefab;
    private LoadingView _loadingView;
    public LoadingView loadingView
    {
        get { return _loadingView; }
        set { _loadingView = value; }
    }

    private bool fishinglocal = false;
    public bool Fishinglocal
    {
        get { return false; }
        set { fishinglocal = value; }
    }

    private static Global instance;
    public static Global Instance
    {
        get 
        {
            // With no recorded instance, this adds a Global to the object named GlobalObj if one
            // exists. Otherwise it returns null, which is why callers such as SpriteGraphic check
            // for null.
            if (instance == null && GameObject.Find("GlobalObj") != null)
            {
                instance = GameObject.Find("GlobalObj").AddComponent<Global>();
            }

            return instance; 
        }
    }

    private void Awake()
    {
        // GetComponent returns the first Global on this object, so that component becomes the
        // singleton.
        instance = this.gameObject.GetComponent<Global>();

        // Clearing first lets ShaderTest refill the table on every Awake.
        m_ShaderList.Clear();
        ShaderTest();
        InitConfig();

        // Starts the stopwatch behind GlobalTimer.Ticks, which must not be read before this.
        GlobalTimer.GlobalInit();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void StartLoad()
    {
        RoomResolveData.Instance.RecordMsg("logo动画播放完,读取配置文件!");
        GameObject go = GameObject.Find("Canvas_main");
        // Without Canvas_main no loading view is made, and the tip and progress callbacks then
        // check loadingView for null.
        if (go != null)
        {
            loadingPrefab = Instantiate(Resources.Load("Prefab/LocalLoading")) as GameObject;
            loadingPrefab.transform.SetParent(go.transform);
            loadingPrefab.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
            loadingPrefab.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
            loadingPrefab.transform.localScale = Vector3.one;
            loadingPrefab.name = "LoadingView";
            loadingView = loadingPrefab.AddComponent<LoadingView>();
            loadingView.SetTip("正在检测版本...");
            loadingView.SetProgress(0);
        }
        // Startup continues only through StartResourceReady. The progress and tip callbacks feed
        // the loading view, and AllPacketSize ignores its value.
        Core.Versionor.Check(this.StartResourceReady, this.AllPacketSize, this.LoadNewVersionProgress, this.UpdateLoadingTip);
    }

    void InitConfig()
    {
        GameHallPrefabConfig.load();
        LocalizationConfig.load();
        GameDefine.load();
        SoundConfig.load();
    }

    void UpdateLoadingTip(string strTip)
    {
        if (null != loadingView)
        {
            loadingView.SetTip(strTip);
        }
    }

    void StartResourceReady()
    {
        StartCoroutine(ResoureReady());

    }

    IEnumerator ResoureReady()
    {
        yield return null;
        WWW w = new WWW("file://" + Application.persistentDataPath + "/" + Define.LoginNameTXT);
        yield return w;
        // The comma-separated text fills the player: field 0 is parsed as the game ID, field 2 is
        // the account and field 3 the password, while field 1 is not read. For example,
        // "7,x,acc,pw" gives ID 7, account acc and password pw. Fewer than four fields, or a
        // non-numeric first field, throws and ends the coroutine before CheckPackage.
        if (w != null && w.bytes.Length > 0)
        {
            string[] name = w.text.Trim().Split(',');
            Player.Instance.dwGameID = int.Parse(name[0]);
            Player.Instance.szAccounts = name[2];
            Player.Instance.szPassword = name[3];
        }
        CheckPackage();
        Application.runInBackground = true;
    }

    void LoadNewVersionProgress(float fProgress)
    {
        if (null != loadingView)
        {
            loadingView.SetProgress(fProgress);
        }
    }

    void AllPacketSize(float fSize)
    {
    }

    void CheckPackage()
    {
        // If the platform folder already exists under persistent storage, the loader starts at
        // once. Otherwise UnzipTest first copies and unpacks Assist.ZipPath, and both paths end in
        // LoadReady.
        if (System.IO.Directory.Exists(Application.persistentDataPath + "/" + Assist.Platform))
        {
            Core.Loger.Show("zip Path Exist: " + Application.persistentDataPath + "/" + Assist.Platform);

            Loader.Instance.Init(this.LoadReady);
        }
        else
        {
            RoomResolveData.Instance.RecordMsg("开始下载资源!");
            StartCoroutine(UnzipTest());
        }
    }

    IEnumerator UnzipTest()
    {
        loadingView.SetProgress(0);
        // On success the loader starts with LoadReady as its ready callback. On failure the result
        // is only logged and startup goes no further. The second callback feeds unpack progress to
        // the loading bar.
        Assist.CopyAndUnZip(Assist.ZipPath, (string result, bool scuss) =>
        {
            Core.Loger.Show("scuss: " + scuss + ", error: " + result);

            if (scuss)
            {
                Loader.Instance.Init(this.LoadReady);
            }
            else
            {
                Core.Loger.Show(result);
            }
            return;

        }, (float f) =>
        {
            loadingView.SetProgress(f);
            return;
        });
        yield return null;
    }

    void LoadVersionProgress(float progress)
    {
    }
    void VersionCheckDone()
    {
    }
    void LoadReady()
    {
        RoomResolveData.Instance.RecordMsg("开始加载场景资源!");

        Debug.Log("Loader ready!");

        Define.Set_SDk_Value(Define.m_SceneID_DA);
        Define.Set_Channel("None");

        // Loads the Message prefab from the Lobby set. The callback parents it under this object
        // with its local position and scale reset, takes its MessagerView as Dialog, hides it, and
        // then starts WaitForStart.
        Loader.Instance.LoadPrefab("Lobby", "Message", delegate (GameObject item)
        {
            if (MessagePanel != null) Destroy(MessagePanel); // change account starts here again on the kept object
            item.SetActive(true);
            item.transform.SetParent(transform, false);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            MessagePanel = item;

            Dialog = Assist.GetComponentForce<MessagerView>(MessagePanel);

            MessagePanel.SetActive(false);
            StartCoroutine(WaitForStart());
        }, null, true);
    }

    /// <summary>
    /// Assigns every manager field from components on this object through Assist.GetComponentForce.
    /// The PhoneEvent result is kept only in a local.
    /// </summary>
    public void InitCom()
    {
        NumList = Assist.GetComponentForce<NumList>(this.gameObject);
        PrefabManager = Assist.GetComponentForce<PrefabManager>(this.gameObject);
        NetworkManager = Assist.GetComponentForce<NetworkManager>(this.gameObject);
        SceneManager = Assist.GetComponentForce<SceneManager>(this.gameObject);
        SoundManager = Assist.GetComponentForce<SoundManager>(this.gameObject);
        LoginFile = Assist.GetComponentForce<LoginNameFile>(this.gameObject);
        ReadFileManager = Assist.GetComponentForce<ReadFileManager>(this.gameObject);
        IOS = Assist.GetComponentForce<SdkToIOS>(this.gameObject);
        m_barcodeCam = Assist.GetComponentForce<BarcodeCam>(this.gameObject);
        PhoneEvent m_phoneEvent = Assist.GetComponentForce<PhoneEvent>(this.gameObject);
        Umeng = Assist.GetComponentForce<UmengTest>(this.gameObject);
        enterRoomCtrl = Assist.GetComponentForce<EnterGameByRoomCodeCtrl>(this.gameObject);
    }

    IEnumerator WaitForStart()
    {
        Core.Loger.Show("Game Start... ");
        yield return null;

        loadingView.SetTip("加载场景 ......");
        loadingView.SetProgress(0);
        InitCom();
        LobbyResolveData.LoginMsg msg = LobbyResolveData.Instance.GetLoginMsg();
        // With no saved login message, this is a first login on the device, so the lobby-ready
        // event is cleared and the first loading panel is shown. Otherwise a login process for the
        // saved channel is created and authorized automatically.
        if (msg == null)
        {
            RoomResolveData.Instance.RecordMsg("显示登陆界面(本机第一次登陆)!");
            this.SceneManager.LobbyReadyEvent = null;
            loadingView.ShowFirstLoadingPanel();
        }
        else
        {
            NetworkManager.InitCreateLoginProcess((LoginChannel)msg.nLoginChannel);
            NetworkManager.loginProcess.Authorized();
        }
        // Runs in both branches, after InitCom has assigned PrefabManager and NumList.
        Global.Instance.PrefabManager.LoadGameItem();
        Global.Instance.NumList.Init();
    }

    void ShaderTest()
    {
        // Returns early when entries already exist, since Dictionary.Add throws on a repeated key.
        if (m_ShaderList.Count > 0)
            return;

        //背景图旋转光 ColorTween
        m_ShaderList.Add(ShaderType.ColorTween, Resources.Load("Shader/ColorTween") as Shader);

        //灰度 DefaultUI
        m_ShaderList.Add(ShaderType.Gray, Resources.Load("Shader/My_Gray") as Shader);

        //图片缩放旋转 ColorTween
        m_ShaderList.Add(ShaderType.BtnScal, Resources.Load("Shader/My_Rot 1") as Shader);

        //背景上下滚动 Additive_BaseScril
        m_ShaderList.Add(ShaderType.Scroll_Additive, Resources.Load("Shader/Additive_1") as Shader);

        //折页上下滚动 PageTurningWithFree
        m_ShaderList.Add(ShaderType.Scroll_Cut, Resources.Load("Shader/Cut") as Shader);

        //闪光
        m_ShaderList.Add(ShaderType.Flash, Resources.Load("Shader/My_Flash") as Shader);

        //流动效果 黑色渐变
        m_ShaderList.Add(ShaderType.FlowingLight, Resources.Load("Shader/BlackAlpha") as Shader);

        //流动效果 白色透明渐变
        m_ShaderList.Add(ShaderType.Light, Resources.Load("Shader/light") as Shader);

        //Spine动画骨骼
        m_ShaderList.Add(ShaderType.Spine_Skeleton, Resources.Load("Shader/Skeleton") as Shader);

        //鱼图标旋转光
        m_ShaderList.Add(ShaderType.FishFlowlight, Resources.Load("Shader/fishFlowlight") as Shader);

        //鱼图标Alpha
        m_ShaderList.Add(ShaderType.FishAlpha, Resources.Load("Shader/fishAlpha") as Shader);

        m_ShaderList.Add(ShaderType.FishMask, Resources.Load("Shader/FishMask") as Shader);

        m_ShaderList.Add(ShaderType.Dissove, Resources.Load("Shader/Dissolve") as Shader);

        m_ShaderList.Add(ShaderType.SkeletonGraphic, Resources.Load("Shader/SkeletonGraphic") as Shader);

        m_ShaderList.Add(ShaderType.FishProjector, Resources.Load("Shader/FishProjector") as Shader);

    }

    /// <summary>
    /// Returns null for a type never added, and also for a type whose Resources.Load found no
    /// shader.
    /// </summary>
    public Shader FindShader(ShaderType index)
    {
        if (m_ShaderList.ContainsKey(index))
            return m_ShaderList[index];

        return null;
    }

    /// <summary>
    /// Destroys the loading view created in StartLoad, if any, and drops the reference so a second
    /// call does nothing.
    /// </summary>
    public void FreePrefab()
    {
        if (loadingPrefab != null)
        {
            Destroy(loadingPrefab);
            loadingPrefab = null;
        }
    }

    public void PlaySound(SoundType type)
    {
        string szPath = Define.GetSoundByType(type);
        // Types with no sound path are ignored, as are calls made before InitCom sets
        // SoundManager.
        if (string.IsNullOrEmpty(szPath))
        {
            return;
        }
        if (SoundManager != null)
        {
            SoundManager.PlayEffectSound(szPath);
        }
    }
}
