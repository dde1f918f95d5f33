/*
 * Queues outgoing byte buffers and sends them one at a time on a background thread. Callers
 * enqueue under a lock and signal an auto-reset event. The worker wakes, takes one message, clears
 * the sent flag and sends it synchronously through the global network manager with a 10000
 * timeout. After a success, or after it gives up on a message, it sets the flag and signals again
 * so the next message goes out. Awake must run before PushSendMsg, because Awake creates the
 * event, the lock object and the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class KKSendNetMsgCtrlBase : MonoBehaviour, ISendNetMsgCtrl
{
    #region 数据定义

    /// <summary>
    /// Each Set releases one wait. Both producers and the worker itself set it after every finished
    /// send, so the queue drains one message per wake.
    /// </summary>
    private AutoResetEvent mSendEvent;
    private Thread mSendThread;

    private object mSyncRootSend;

    //发送队列
    private Queue<SendMsgData> _queMsg = new Queue<SendMsgData>();

    /// <summary>
    /// Stays false while a message is in flight, and the worker ignores wakes until it turns true
    /// again.
    /// </summary>
    private bool mHasSent = true;


    public bool HasSent
    {
        get { return mHasSent; }
    }

    public int SendCount
    {
        get { return _queMsg.Count; }
    }

    /// <summary>
    /// Counts retries for the current message and returns to 0 when that message succeeds or is
    /// dropped.
    /// </summary>
    private int mCurrentTryForReSend;

    /// <summary>
    /// With the default of 6, a failing message is tried 7 times in all, about 9 seconds of
    /// sleeping, before it is dropped.
    /// </summary>
    private int mAutoReSendLimit = 6;

    public int AutoReSendLimit
    {
        get { return mAutoReSendLimit; }
        set { mAutoReSendLimit = value; }
    }

    #endregion

    #region 初始化


    private void InitSendModule()
    {
        mSendEvent = new AutoResetEvent(false);
        //初始化同步用线程对象
        mSyncRootSend = new object();

        //初始化发送线程
        mSendThread = new Thread(SendLogic);

        mSendThread.IsBackground = true;
        mSendThread.Name = "Send";
        mSendThread.Start();


    }

    private void SendLogic()
    {
        SendMsgData msg = null;

        while (true)
        {
            try
            {
                //发送信号
                mSendEvent.WaitOne();

                if (!mHasSent)
                    continue;
                else
                    while (true)
                    {
                        //发送
                        lock (mSyncRootSend)
                        {
                            // Ends the inner loop after a single dequeue, or with a null message
                            // when the queue is empty.
                            if (SendCount > 0)//只要有数据未发送就继续发送
                            {
                                msg = _queMsg.Dequeue();
                            }
                            else
                            {
                                msg = null;
                                break;
                            }
                        }

                        if (null != msg)
                            break;
                    }

                if (null == msg)
                    continue;

                // Cleared before the send, so pushes made during the send only signal.
                // StartSendSyn's closing Set then resumes draining the queue.
                mHasSent = false;
                StartSendSyn(msg);

            }
            catch (Exception )
            {
                if (null == mSendEvent)
                {
                    mSendEvent = new AutoResetEvent(false);
                }
            }
        }
    }

    /// <summary>
    /// Runs on the worker thread. Each retry calls back here through TryResend, one level deeper
    /// each time.
    /// </summary>
    private void StartSendSyn(SendMsgData msg)
    {
        try
        {
            //发送
            Boolean bReslut = Global.Instance.NetworkManager.SendMessage(
                msg._buffer.ToBytes(), 0, msg._nDataSize, 10000);

            if (bReslut)
            {
                mHasSent = true;

                mCurrentTryForReSend = 0;

                mSendEvent.Set();
            }
            else
            {
                Debug.Log("<color=green>[log]</color>---Send Error , Start Again");
                // Hand over to the limited, delayed retry in the catch below.
                throw new InvalidOperationException("SendMessage returned false");
            }

        }
        catch (Exception )
        {
            if (mCurrentTryForReSend < mAutoReSendLimit)
            {
                TryResend(msg);
            }
            else
            {
                Debug.LogError("<color=red>[Error]</color>---Can not Send Netpackage to Server, Please Check Your Network!");

                // Drop this packet and let the worker go on with the rest of the queue.
                mCurrentTryForReSend = 0;
                mHasSent = true;
                mSendEvent.Set();
            }
        }
    }

    /// <summary>
    /// May be called from any thread. The lock guards the queue shared with the worker.
    /// </summary>
    public void PushSendMsg(ByteBuffer buffer, int nDataSize)
    {
        try
        {
            //投递消息
            lock (mSyncRootSend)
            {
                SendMsgData msg = new SendMsgData();
                msg._buffer = buffer;
                msg._nDataSize = nDataSize;

                _queMsg.Enqueue(msg);
            }
            //通知异步发送
            mSendEvent.Set();

        }
        catch (Exception ex)
        {
            Debug.LogError("<color=red>[Error]</color>---============>BeginSend Exception:" + ex.Message);
        }
    }


    private void TryResend(SendMsgData msg)
    {
        Debug.Log("<color=green>[log]</color>---TryResend");

        // This blocks the worker, so the whole queue waits through the delay.
        Thread.Sleep(1500);

        mCurrentTryForReSend++;

        StartSendSyn(msg);
    }

    #endregion


    #region 生命周期

    protected virtual void Awake()
    {
        InitSendModule();
    }

    /// <summary>
    /// Stops the worker, and messages still queued are not sent.
    /// </summary>
    protected virtual void OnDestroy()
    {
        if (mSendThread != null)
        {
            mSendThread.Abort();
        }
    }

    #endregion

    /// <summary>
    /// One queued packet: the buffer and how many bytes to send from offset 0.
    /// </summary>
    class SendMsgData
    {
        public ByteBuffer _buffer;
        public int _nDataSize;
    }
}
