/*
 * Resolves a host name through DNS and writes the first returned address into ip. If the lookup
 * throws, it logs the error, sets ip to empty and returns false.
 */
using UnityEngine;
using System.Net;

public static class StringExtend 
{
    public static bool DNSToIP(this string dns , ref string ip)
    {
        IPHostEntry ipHostEntry = null;

        try
        {
            ipHostEntry = Dns.GetHostEntry(dns);
        }
        catch (System.Exception e)
        {
            ip = string.Empty;
            Debug.LogError("网络已经断开！dns = " + dns +", " + e.ToString());
            return false;
        }

        ip = ipHostEntry.AddressList[0].ToString();

        return true;
    }

}
