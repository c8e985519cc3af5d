// Stand-in for the TalkingData SDK's TalkingDataGA: the device id it reports.
using UnityEngine;

public static class TalkingDataGA
{
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }
}
