/*
 * Logs the device model, name, type, unique identifier and graphics device ID and name through
 * Core.Loger when this component wakes.
 */
using UnityEngine;

public class Mechine : MonoBehaviour {

    void Awake()
    {
        Core.Loger.Show("deviceModel: " + SystemInfo.deviceModel);
        Core.Loger.Show("deviceName: " + SystemInfo.deviceName);
        Core.Loger.Show("deviceType: " + SystemInfo.deviceType);
        Core.Loger.Show("deviceUniqueIdentifier:" + SystemInfo.deviceUniqueIdentifier);
        Core.Loger.Show("graphicsDeviceID: " + SystemInfo.graphicsDeviceID);
        Core.Loger.Show("graphicsDeviceName: " + SystemInfo.graphicsDeviceName);
    }
}
