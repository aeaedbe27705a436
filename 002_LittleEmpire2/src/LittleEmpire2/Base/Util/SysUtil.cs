using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace LittleEmpire2.Base.Util
{
    /// <summary>
    /// Small helpers shared by every layer: message hashes, time conversions, and the int-list
    /// strings that stored mails and reports keep their battle data in.
    /// </summary>
    public static class SysUtil
    {
        private const int FNV_OFFSET_BASIS = unchecked((int)2166136261);
        private const int FNV_PRIME = 16777619;

        /// <summary>
        /// 32-bit FNV-1a over the UTF-16 code units of the name. The value depends only on the
        /// string, so a GUI message and the handler registered for it meet under the same key in
        /// every run. A null name hashes like an empty one.
        /// </summary>
        public static int StringToHash(string str)
        {
            int hash = FNV_OFFSET_BASIS;
            if (string.IsNullOrEmpty(str))
            {
                return hash;
            }
            unchecked
            {
                foreach (char c in str)
                {
                    hash ^= c;
                    hash *= FNV_PRIME;
                }
            }
            return hash;
        }

        /// <summary>
        /// DateTime ticks are 100 ns, so 10000 ticks make one millisecond.
        /// </summary>
        public static long TickToMilliSec(long ticks)
        {
            return ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// A new id for a logic object that has no server key.
        /// </summary>
        public static string CreateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Reads the comma separated form that IntListToString writes. Empty parts are skipped, so
        /// an empty or null string gives an empty list.
        /// </summary>
        public static List<int> StringToIntList(string str)
        {
            List<int> list = new List<int>();
            if (string.IsNullOrEmpty(str))
            {
                return list;
            }
            foreach (string part in str.Split(','))
            {
                string value = part.Trim();
                if (value.Length == 0)
                {
                    continue;
                }
                list.Add(int.Parse(value, CultureInfo.InvariantCulture));
            }
            return list;
        }

        /// <summary>
        /// Joins the values with commas, for example 3, 0, 12 gives "3,0,12". A null list gives an
        /// empty string.
        /// </summary>
        public static string IntListToString(IEnumerable<int> list)
        {
            if (list == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            foreach (int value in list)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(value.ToString(CultureInfo.InvariantCulture));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Seconds as hours, minutes and seconds, for example 3725 gives "01:02:05". Hours are not
        /// wrapped at a day, and a negative count shows as "00:00:00".
        /// </summary>
        public static string SecToStr(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long hours = seconds / 3600;
            long minutes = seconds % 3600 / 60;
            long secs = seconds % 60;
            return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, secs);
        }

        /// <summary>
        /// Same form as SecToStr.
        /// </summary>
        public static string ParseSecondsToTime(int seconds)
        {
            return SecToStr(seconds);
        }

        /// <summary>
        /// The server sends times as seconds since 1970-01-01 UTC; the result is in local time.
        /// </summary>
        public static DateTime ServerLongToDateTime(long seconds)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>
        /// Sortable form "yyyy-MM-dd HH:mm:ss", the same on every machine.
        /// </summary>
        public static string ToStandardDateTimeString(this DateTime time)
        {
            return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Whole seconds from since until now; the fraction is dropped.
        /// </summary>
        public static int GetPassedSeconds(DateTime since)
        {
            return (int)(DateTime.Now - since).TotalSeconds;
        }

        /// <summary>
        /// Reads "x,y,z"; missing parts stay 0, so an empty string gives Vector3.zero.
        /// </summary>
        public static Vector3 ParseStringToVector3(string str)
        {
            Vector3 result = Vector3.zero;
            if (string.IsNullOrEmpty(str))
            {
                return result;
            }
            string[] parts = str.Split(',');
            if (parts.Length > 0 && parts[0].Trim().Length > 0)
            {
                result.x = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
            }
            if (parts.Length > 1 && parts[1].Trim().Length > 0)
            {
                result.y = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
            }
            if (parts.Length > 2 && parts[2].Trim().Length > 0)
            {
                result.z = float.Parse(parts[2].Trim(), CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Logs the message as an error when the condition fails; execution goes on.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Logger.LogError("Assert failed: " + message);
            }
        }
    }
}
