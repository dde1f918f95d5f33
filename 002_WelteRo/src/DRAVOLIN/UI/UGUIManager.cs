/*
 * Keeps one instance per frame id. Frame prefabs are loaded through the resource manager and each
 * instance is placed under a panel transform, where it can be shown, hidden or destroyed on
 * request. LoadUI and ShowUI call each other: ShowUI on an unloaded id asks LoadUI for the frame,
 * and LoadUI with bLoadAndShow hands the frame to ShowUI, which then finds it in the dictionary.
 * _dictLoadedFrame is the shared record of what exists, and OnLoadFrameRes is the one place that
 * adds to it. Every 120 seconds, hidden frames are swept and destroyed.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace DRAVOLIN.UI
{
    public class UGUIManager : SingletonMonoBehaviour<UGUIManager>, IUIManager<UGUIFrameID>
    {
        /// <summary>
        /// Seconds of summed frame time between sweeps by DestroyHided.
        /// </summary>
        private float _fAutoDestroyInterval = 120f;
        /// <summary>
        /// Loaded frames keyed by id. An entry appears once the prefab has been instantiated.
        /// DestroyUI, DestroyHided and DestroyAll remove entries.
        /// </summary>
        protected Dictionary<UGUIFrameID, UGUIBaseFrame> _dictLoadedFrame = new Dictionary<UGUIFrameID, UGUIBaseFrame>();
        /// <summary>
        /// Scratch list reused by DestroyHided and cleared for each panel, so ids are collected
        /// before any dictionary entry is removed.
        /// </summary>
        private List<UGUIFrameID> _lstForDestroy = new List<UGUIFrameID>();
        public static string FramePrefabPath = "UI";

        /// <summary>
        /// Parent transforms indexed by the integer value of a registration's UGUIPannel;
        /// DestroyHided scans each of them.
        /// </summary>
        public Transform[] _Pannels;
        protected Camera _cameraUI;

        protected IResourceManager _resMgr;

        public Camera cameraUI
        {
            get
            {
                // Looked up from this object or its parents and then cached. Unity's null check
                // also triggers a new lookup if the cached camera was destroyed.
                if (_cameraUI == null)
                {
                    _cameraUI = GetComponentInParent<Camera>();
                }
                return _cameraUI;
            }
        }

        public virtual void InitManager(IResourceManager resMgr)
        {
            _resMgr = resMgr;
            // Registration data must be filled here before LoadFrameRes can resolve any frame id.
            UGUIRegisterInfo.Instance.InitRegisterAll();
        }

        protected override void Awake()
        {
            base.Awake();
            InitManager(LoaderResourceManager.Instance);
        }

        void Update()
        {
            Update_AutoDestroy();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        #region AutoDestroy
        float _fCurAutoDestroyInterval = 0f;
        void Update_AutoDestroy()
        {
            // The check runs before deltaTime is added, so the sweep happens on the first frame
            // after the total reaches 120, about frame 7200 at 60 fps. Resetting to zero drops any
            // overshoot.
            if (_fCurAutoDestroyInterval >= _fAutoDestroyInterval)
            {
                DestroyHided();
                _fCurAutoDestroyInterval = 0f;
            }
            _fCurAutoDestroyInterval += Time.deltaTime;
        }

        #endregion 

        #region Basic
        public void LoadUI(UGUIFrameID frameId, Action<IFrame<UGUIFrameID>> actionAfterLoad, bool bLoadAndShow = false)
        {
            // 加载过了直接返回
            if (IsLoaded(frameId))
            {
                UGUIBaseFrame frame = null;
                frame = _dictLoadedFrame[frameId];

                if (frame != null && bLoadAndShow)
                {
                    ShowUI(frameId, actionAfterLoad);
                }
                else if (actionAfterLoad != null)
                {
                    actionAfterLoad(frame as IFrame<UGUIFrameID>);
                }
                return;
            }

            // 还没有加载过，则先加载再返回
            LoadFrameRes(frameId,
            (UGUIBaseFrame frame) =>
            {
                // New instances start inactive, so only OnFrameShow, reached through ShowUI, makes
                // them visible.
                if (frame != null)
                    frame.gameObject.SetActive(false);

                if (frame != null && bLoadAndShow)
                {
                    // frameId is now in the dictionary, so ShowUI takes its loaded branch instead
                    // of loading again.
                    ShowUI(frameId, actionAfterLoad);
                }
                else if (actionAfterLoad != null)
                {
                    actionAfterLoad(frame as IFrame<UGUIFrameID>);
                }
            });
        }

        public void ShowUI(UGUIFrameID frameId, Action<IFrame<UGUIFrameID>> actionAfterShow = null)

        {
            //已添加 显示
            if (_dictLoadedFrame.ContainsKey(frameId))
            {
                IFrame<UGUIFrameID> frame = _dictLoadedFrame[frameId] as IFrame<UGUIFrameID>;

                if (frame != null)
                {
                    frame.OnFrameShow();
                }

                // As the last sibling, this frame is drawn above the others under the same panel.
                _dictLoadedFrame[frameId].transform.SetAsLastSibling();

                if (actionAfterShow != null)
                {
                    actionAfterShow(frame);
                }

                return;
            }

            //未添加 添加 显示
            LoadUI(frameId, (IFrame<UGUIFrameID> frameLoaded) =>
            {
                // bLoadAndShow is left false here, so LoadUI only loads and this callback does the
                // showing. Moving the frame to the last child index has the same effect as
                // SetAsLastSibling.
                UGUIBaseFrame frame = frameLoaded as UGUIBaseFrame;
                if (frame != null)
                {
                    frame.OnFrameShow();
                }

                frame.transform.SetSiblingIndex(frame.transform.parent.childCount - 1);

                if (actionAfterShow != null)
                {
                    actionAfterShow(frame);
                }
            });
        }

        public IFrame<UGUIFrameID> GetFrame(UGUIFrameID frameId)
        {
            if (_dictLoadedFrame.ContainsKey(frameId))
            {
                return _dictLoadedFrame[frameId];
            }

            return null;
        }

        public void HideUI(UGUIFrameID frameId)
        {
            // Unknown ids are ignored. A hidden frame stays loaded, which makes it a candidate for
            // the next DestroyHided sweep.
            if (_dictLoadedFrame.ContainsKey(frameId))
            {
                _dictLoadedFrame[frameId].OnFrameHide();
            }
        }

        public void DestroyUI(UGUIFrameID frameId)
        {
            if (_dictLoadedFrame.ContainsKey(frameId))
            {
                // OnFrameDestroy runs while the frame is still registered. Unity defers Destroy to
                // the end of the frame, but the entry is removed at once, so IsLoaded reports
                // false and the next load builds a new instance.
                _dictLoadedFrame[frameId].OnFrameDestroy();
                Destroy(_dictLoadedFrame[frameId].gameObject);
                _dictLoadedFrame.Remove(frameId);
            }
        }

        public void HideAll()
        {

            // Hiding goes through HideUI, so subclass OnFrameHide overrides run.
            evleren.ToolsUseful.TravelDict<UGUIFrameID, UGUIBaseFrame>(_dictLoadedFrame, (frame) =>
            {
                HideUI(frame.frameId);
            });
        }

        public void DestroyAll()
        {
            // Restarting the timer keeps the next automatic sweep a full interval away.
            _fCurAutoDestroyInterval = 0;

            evleren.ToolsUseful.TravelDict<UGUIFrameID, UGUIBaseFrame>(_dictLoadedFrame, (frame) =>
            {
                Debug.Log("【log】DestroAll : " + frame.frameId);
                _dictLoadedFrame[frame.frameId].OnFrameDestroy();
                // DestroyImmediate removes the object now rather than at the end of the frame. The
                // dictionary is cleared only after the whole pass, so no entries are removed while
                // it is being traversed.
                DestroyImmediate(_dictLoadedFrame[frame.frameId].gameObject);
            });

            _dictLoadedFrame.Clear();
            Debug.Log("【log】DestroyAll Clear: " + _dictLoadedFrame.Count);
        }

        public void DestroyHided()
        {
            // Only inactive children that carry a UGUIBaseFrame with a registered id are
            // destroyed; active frames and unregistered objects stay. OnFrameDestroy is not called
            // on this path.
            for (int i = 0; i < _Pannels.Length; i++)
            {
                _lstForDestroy.Clear();
                Transform pan = _Pannels[i];
                for (int j = 0, k = pan.childCount; j < k; j++)
                {
                    GameObject child = pan.GetChild(j).gameObject;
                    if (!child.activeSelf)
                    {
                        UGUIBaseFrame frame = child.GetComponent<UGUIBaseFrame>();
                        if (frame != null && _dictLoadedFrame.ContainsKey(frame.frameId))
                        {
                            _lstForDestroy.Add(frame.frameId);
                        }
                    }
                }

                // Removal happens in a second loop, after the child scan of this panel.
                for (int j = 0, k = _lstForDestroy.Count; j < k; j++)
                {
                    Destroy(_dictLoadedFrame[_lstForDestroy[j]].gameObject);
                    _dictLoadedFrame.Remove(_lstForDestroy[j]);
                }
            }
        }

        public bool IsLoaded(UGUIFrameID frameId)
        {
            if (_dictLoadedFrame.ContainsKey(frameId))
            {
                return true;
            }

            return false;
        }

        #endregion

        #region LoadResource

        protected void LoadFrameRes(UGUIFrameID nFrameID, Action<UGUIBaseFrame> afterLoadFrameRes)
        {
            UGUIRegData regdata = UGUIRegisterInfo.Instance.GetReginfo(nFrameID);

            // A missing registration logs an error and returns without calling afterLoadFrameRes,
            // so the caller's callback never runs.
            if (regdata == null)
            {
                Debug.LogError("<color=red>[Error]</color>---找不到Frame" + nFrameID + "的注册配置");
                return;
            }
            _resMgr.AddRequest(regdata._strPrefabName, regdata._strModuleName, (asset, arg) =>
            {
                OnLoadFrameRes(asset, arg);

                if (afterLoadFrameRes != null)
                {
                    // The frame is read back from the dictionary by the id carried in the request
                    // argument, which OnLoadFrameRes has just stored.
                    afterLoadFrameRes(_dictLoadedFrame[(arg as UGUIRegData)._nFrameID]);
                }
            }, regdata);
        }


        protected UGUIBaseFrame LoadFrameRes(UGUIFrameID nFrameID)
        {
            UGUIRegData regdata = UGUIRegisterInfo.Instance.GetReginfo(nFrameID);

            if (regdata == null)
            {
                Debug.LogError("<color=red>[Error]</color>---找不到Frame" + nFrameID + "的注册配置");
                return null;
            }

            _resMgr.AddRequest(regdata._strPrefabName, regdata._strModuleName, OnLoadFrameRes, regdata);

            // Returns the frame only if it is in the dictionary when AddRequest returns; otherwise
            // returns null.
            if (_dictLoadedFrame.ContainsKey(nFrameID))
            {
                return _dictLoadedFrame[nFrameID];
            }

            return null;
        }

        protected void OnLoadFrameRes(UnityEngine.Object asset, object arg)
        {
            UGUIRegData frameData = (UGUIRegData)arg;
            // Instantiated at the origin, then reparented with worldPositionStays false and reset
            // to unit scale and zero local position under its panel.
            GameObject go = UnityEngine.Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
            if (go == null)
            {
                Debug.LogWarning("Load Frame Error !!!!!!!!!");
                return;
            }

            go.transform.SetParent(_Pannels[(int)frameData._nCanvas], false);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;

            UGUIBaseFrame frame = go.GetComponent<UGUIBaseFrame>();
            frame.frameId = frameData._nFrameID;

            // For the message box id, an instance already in the dictionary is detached from its
            // panel before the new one replaces its entry. For other ids, the existing entry is
            // overwritten and its object is left where it is.
            if (UGUIFrameID.ID_FrameMessageBox == frame.frameId)
            {
                if (_dictLoadedFrame.ContainsKey(frameData._nFrameID) && _dictLoadedFrame[frameData._nFrameID] != null)
                {
                    _dictLoadedFrame[frameData._nFrameID].transform.SetParent(null, false);
                }
            }
            // OnFrameLoad runs before the frame is stored, so GetFrame and IsLoaded do not see it
            // from inside that hook.
            frame.OnFrameLoad();
            _dictLoadedFrame[frameData._nFrameID] = frame;
        }

        #endregion
    }
}
