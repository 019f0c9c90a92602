// Stand-in for the Java side of the maker's SDK (tr.common.TRActivity), reached through
// AndroidJavaClass: the device's ad state and the standard time, read off this machine's clock.
using System;
using UnityEngine;

namespace tr.common
{
    public static class TRActivity
    {
        /// <summary>Answers as the Java side does: onAdMod with "0" to the object named FrameworkInit.</summary>
        public static void GetAdState() => GameObject.Find("FrameworkInit").SendMessage("onAdMod", "0");

        public static long GetStandardTime() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
