/*
 * Debug controls for the fishing scene, reachable both as console commands registered by name in
 * the shared repository at Start and as IMGUI buttons drawn each frame. Each handler parses
 * args[0] as an integer, applies it to FishLocalDriverRun or scene objects, and returns "OK" or an
 * error string. args must hold at least one element. The buttons build that argument from current
 * state, so each click toggles a setting.
 */
using UnityEngine;

namespace WelteRo
{
    public class ConsoleFishingCommand : MonoBehaviour
    {
        public Transform[] _trs;
        public FishingGameTouchArea _touchArea;
        public ConsoleToggler _toggler;
        private ConsoleCommandsRepository _repo;

        int nFishCount;
        public Transform _trMainUI;
        public Transform _trCannon;
        void Start()
        {
            _repo = ConsoleCommandsRepository.Instance;
            _repo.RegisterCommand("H", H);
            _repo.RegisterCommand("C", C);
            _repo.RegisterCommand("R", R);
            _repo.RegisterCommand("M", M);
            // Registering the same names again, for example from a second instance, replaces the
            // earlier callbacks.
            _repo.RegisterCommand("ActiveTrs", ActiveTrs);
        }
        void OnGUI()
        {
            GUILayout.BeginVertical();
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("隐藏MainUI", GUILayout.Width(100), GUILayout.Height(100)))
            {
                H("0");
            }
            if (GUILayout.Button("隐藏炮", GUILayout.Width(100), GUILayout.Height(100)))
            {
                H("1");
            }
            if (GUILayout.Button("隐藏击中概率0~100", GUILayout.Width(100), GUILayout.Height(100)))
            {
                // Flips the hit ratio: 0 becomes 100 and any other value becomes 0.
                R((FishLocalDriverRun.Instance._fRatio == 0 ? 100:0).ToString());
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("隐藏手动", GUILayout.Width(100), GUILayout.Height(100)))
            {
                M((FishLocalDriverRun.Instance._bCreateManual ? 0:1).ToString());
            }
            if (GUILayout.Button("ActiveTrs", GUILayout.Width(100), GUILayout.Height(100)))
            {
                // Toggle state is read from the first transform, so _trs must not be empty, and
                // all entries follow that first one.
                ActiveTrs((_trs[0].gameObject.activeInHierarchy ? 0:1).ToString());
            }
            if (GUILayout.Button("TouchArea", GUILayout.Width(100), GUILayout.Height(100)))
            {
                _touchArea.gameObject.SetActive(!_touchArea.gameObject.activeInHierarchy);
            }
            GUILayout.EndHorizontal();

            if (GUILayout.Button("数量", GUILayout.Width(100), GUILayout.Height(100)))
            {
                // The count shown is refreshed only when this button is pressed; it sums loose
                // fish and fish in all groups.
                nFishCount = WelteRoScene.Instance.fishManager.GetFishCount() + WelteRoScene.Instance.fishGroupMgr.GetFishCountInAllGroup();
            }

            GUILayout.Label(nFishCount.ToString(), GUILayout.Width(100), GUILayout.Height(100));
            GUILayout.EndVertical();
        }
        public string C(params string[] args)
        {
            int value = 0;
            
            // C is the only handler without a button, so it can be reached only through the
            // console.
            if (int.TryParse(args[0], out value))
            {
                FishLocalDriverRun.Instance._nMaxFishCreate = value;
                return "OK";
            }
            else
            {
                return "ERROR";
            }
        }
        public string ActiveTrs(params string[] args)
        {
            int value = 0;

            if (int.TryParse(args[0], out value))
            {
                for (int i = 0; i < _trs.Length; i++)
                {
                    // Any positive value activates every transform; zero or a negative value
                    // deactivates them.
                    _trs[i].gameObject.SetActive(value > 0 ? true : false);
                }
                return "OK";
            }
            else
            {
                return "ERROR";
            }
        }

        public string M(params string[] args)
        {
            int value = 0;

            if (int.TryParse(args[0], out value))
            {
                // A positive value enables manual fish creation; zero or a negative value disables
                // it.
                FishLocalDriverRun.Instance._bCreateManual = value > 0 ? true : false;
                return "OK";
            }
            else
            {
                return "ERROR";
            }
        }
        public string R(params string[] args)
        {
            int value = 0;
           
            if (int.TryParse(args[0], out value))
            {
                // Stored unchanged; the button only ever passes 0 or 100.
                FishLocalDriverRun.Instance._fRatio = value;
                return "OK";
            }
            else
            {
                return "ERROR";
            }
        }
        public string H(params string[] args)
        {
            // Unlike the other handlers, H reports a parse failure as "Error index".
            string arg0 = args[0];
            int nIndex = 0;
            if (int.TryParse(arg0, out nIndex))
            {
                // Index 0 toggles the main UI and 1 toggles the cannon; other integers change
                // nothing yet still return OK.
                switch (nIndex)
                {
                    case 0:
                        _trMainUI.gameObject.SetActive(!_trMainUI.gameObject.activeInHierarchy);
                        break;
                    case 1:
                        _trCannon.gameObject.SetActive(!_trCannon.gameObject.activeInHierarchy);
                        break;
                }
                return "OK";
            }
            else
            {
                return "Error index";
            }
        
        }
    }
}
