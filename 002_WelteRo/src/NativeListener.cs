/*
 * Keeps an on-screen clock and battery slider up to date and offers static helpers that read
 * device values. Start runs two coroutines: one updates the text on each minute boundary, the
 * other sets the slider every _batteryTime seconds. The static helpers build a Java class under a
 * fixed package prefix and call a static int method on it, returning -1 when anything fails.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using UnityEngine.UI;
using System;

//监听苹果原生代码
public class NativeListener : MonoBehaviour {

	[Header("显示电量的silder")]
	public Slider electricitysilder;
	[Header("显示系统时间")]
	public Text systemTime;
    [Header("电池更新时间")]
    public float _batteryTime=300f;

	[DllImport("__Internal", EntryPoint = "getiOSBatteryLevel")]public static extern float getiOSBatteryLevel();
	[DllImport("__Internal", EntryPoint = "vibrate")]public static extern void vibrate();

	void Start () {

		// Starting the coroutines by name lets OnDestroy stop them with the matching string.
		StartCoroutine ("UpdataTime");
		StartCoroutine ("UpdataBattery");
	}

	IEnumerator UpdataTime()
	{
		if(null == systemTime)
		{
			StopCoroutine ("UpdataTime");
			yield return null;
		}

		DateTime  temp = DateTime.Now ;
		systemTime.text = string.Format ("{0:HH:mm}", DateTime.Now);
		// Waits until the next minute boundary: at 10:15:42 it waits 18 seconds, so later updates
		// at 60 second steps land near the turn of each minute.
		yield return new WaitForSeconds (60 - temp.Second); 
		while (true) 
		{
			temp = DateTime.Now;
			systemTime.text = string.Format ("{0:HH:mm}", DateTime.Now);
			yield return new WaitForSeconds (60);
		}
	}

	IEnumerator UpdataBattery()
	{
		while (true)
		{
            if (electricitysilder == null)
                break;

			// The slider receives the native int as a float, so it becomes -1 when the call fails.
			electricitysilder.value = NativeListener.BatteryLevel ();
			yield return new WaitForSeconds (_batteryTime);
		}
	}

	void OnDestroy ()
	{
		StopCoroutine ("UpdataTime");
		StopCoroutine ("UpdataBattery");
	}
		
	#region 正常原生代码

	//反射获取原生代码（正常的原生代码）
	static int CallStatic(string className, string methodName,params object[] args)
	{
		// Any exception, such as a missing class or method, is logged as a warning and the method
		// returns -1.
		try {
			string fullClassName = "com.solbevan.gd."+className;
			AndroidJavaObject jo = new AndroidJavaObject(fullClassName);
			int errorCode = jo.CallStatic<int>(methodName,args);
			return errorCode;
			} catch (Exception e) {
			Debug.LogWarning (e.Message);
			
			}
		return -1;
	}

	public static void Vibrate()
	{
		// Uses Unity's Handheld.Vibrate, not the imported native vibrate.
		Handheld.Vibrate ();
	}

	/// <summary>
	/// 电池状态  Android:
	/// Unknown      没有传
	///Charging     充电
	///Discharging  放电
	///NotCharging  未充电
	///Full         电量
	///iOS:
	///Unknown     状态未知，比如没有连接到app store
	///Unplugged   充电器未插入，电池正被使用
	///Charging    充电器插入，并且正在充电
	///Full        充电完成，设备接到电源
	/// </summary>
	public static int BatteryState()
	{
		return CallStatic("GetBattery", "BatteryState");
	}
	/// <summary>
	/// 返回电池剩余电量%
	/// </summary>
	public static float BatteryLevel()
	{
		return CallStatic ("GetBattery","BatteryLevel");
	}

	/// <summary>
	/// 返回WIFI接受信号 范围0~100
	/// </summary>
	public static int GetWIFISignalStrength()
	{
		return CallStatic ("GetWIFIRssi","GetWIFISignalStrength");
	}
	/// <summary>
	/// 返回当前运营商
	/// </summary>
	public static int GetTeleSignalStrength()
	{
		// Calls the Java method getProvidersName and returns its int result.
		return CallStatic ("GetWIFIRssi","getProvidersName");
	}

	/// <summary>
	/// 返回SIM信号强度等级:0到4 数值越大信号越好
	/// </summary>
	public static int GetSIMSignalStrength()
	{
		return CallStatic ("GetSIM","GetSIMSignalStrength");
	}


	#endregion
}
