// Stand-in for the LMX licensing client library, which can't be had here. It holds only the
// members that License Activator calls, and reads this machine's real host IDs with .NET.
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// Status codes and host ID types of the LMX client library.
/// </summary>
public static class LMXDATA
{
    /// <summary>
    /// The call succeeded.
    /// </summary>
    public const int LMX_SUCCESS = 0;

    /// <summary>
    /// MAC addresses of the network interfaces.
    /// </summary>
    public const int LMX_HOSTID_ETHERNET = 1;

    /// <summary>
    /// Hard disk serial numbers.
    /// </summary>
    public const int LMX_HOSTID_HARDDISK = 2;

    /// <summary>
    /// IPv4 addresses of the network interfaces.
    /// </summary>
    public const int LMX_HOSTID_IPADDRESS = 3;

    /// <summary>
    /// The name of the user who runs the program.
    /// </summary>
    public const int LMX_HOSTID_USERNAME = 4;

    /// <summary>
    /// The name of this machine.
    /// </summary>
    public const int LMX_HOSTID_HOSTNAME = 5;

    /// <summary>
    /// HASP HL dongle IDs.
    /// </summary>
    public const int LMX_HOSTID_DONGLE_HASPHL = 6;
}

/// <summary>
/// One host ID as read by the LMX client library.
/// </summary>
public class LMX_HOSTID
{
    /// <summary>
    /// The raw value of the host ID.
    /// </summary>
    public byte[] sValue;
}

/// <summary>
/// The LMX client library's handle.
/// </summary>
public class LMX
{
    /// <summary>
    /// Initializes the library.
    /// </summary>
    /// <returns>LMXDATA.LMX_SUCCESS</returns>
    public int Init()
    {
        return LMXDATA.LMX_SUCCESS;
    }

    /// <summary>
    /// Reads this machine's host IDs of one type. No disk serial or dongle can be read here, so
    /// those types give none.
    /// </summary>
    /// <param name="type">One of the LMXDATA.LMX_HOSTID_ types.</param>
    /// <param name="hostids">The host IDs read, exactly count of them.</param>
    /// <param name="count">The number of host IDs read.</param>
    /// <returns>LMXDATA.LMX_SUCCESS</returns>
    public int Hostid(int type, out LMX_HOSTID[] hostids, out int count)
    {
        var values = new List<byte[]>();
        switch (type)
        {
            case LMXDATA.LMX_HOSTID_ETHERNET:
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    byte[] mac = networkInterface.GetPhysicalAddress().GetAddressBytes();
                    if (mac.Length > 0 && Array.Exists(mac, b => b != 0))
                        values.Add(mac);
                }
                break;
            case LMXDATA.LMX_HOSTID_IPADDRESS:
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    foreach (var address in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                            values.Add(address.Address.GetAddressBytes());
                    }
                }
                break;
            case LMXDATA.LMX_HOSTID_USERNAME:
                values.Add(Encoding.UTF8.GetBytes(Environment.UserName));
                break;
            case LMXDATA.LMX_HOSTID_HOSTNAME:
                values.Add(Encoding.UTF8.GetBytes(Environment.MachineName));
                break;
            default:
                // LMX_HOSTID_HARDDISK and LMX_HOSTID_DONGLE_HASPHL
                break;
        }

        count = values.Count;
        hostids = new LMX_HOSTID[count];
        for (int i = 0; i < count; i++)
        {
            hostids[i] = new LMX_HOSTID();
            hostids[i].sValue = values[i];
        }
        return LMXDATA.LMX_SUCCESS;
    }
}
