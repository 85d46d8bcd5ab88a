/*
 * Writes timestamped info, warning, error and assert messages to the Unity console, each kind
 * gated by its own flag. The flags start false, so nothing is logged until they are set.
 */
using System;
using UnityEngine;

namespace CalsaLio.Implement
{
    internal class LoggerManager : ILoggerManager
    {
        public bool EnableLogInfo { get; set; }

        public bool EnableLogWarning { get; set; }

        public bool EnableLogError { get; set; }

        public bool EnableLogAssert { get; set; }

        public void E(string message, params object[] args)
        {
            if(EnableLogError)
                Debug.LogError(formatString("***", "ERROR", message, args));
        }

        public void I(string message, params object[] args)
        {
            if(EnableLogInfo)
                Debug.Log(formatString("", "INFO ", message, args));
        }

        public void W(string message, params object[] args)
        {
            if(EnableLogWarning)
                Debug.LogWarning(formatString("!!! ", "WARNING", message, args));
        }

        /// <summary>
        /// With no message, a failed assert logs the text FAIL and does not pause.
        /// </summary>
        public void A(bool condition)
        {
            A(condition, false, "FAIL", new object[] { });
        }

        public void A(bool condition, string failString, params object[] args)
        {
            A(condition, false, failString, args);
        }

        public void A(bool condition, bool pauseOnFail, string failString, params object[] args)
        {
            // When EnableLogAssert is false nothing is reported, though the caller has still
            // evaluated the condition.
            if(EnableLogAssert)
            {
                if(!condition)
                {
                    Debug.LogError(formatString("*** ", "ASSERT", failString, args));

                    // Debug.Break pauses the player in the editor after this frame.
                    if(pauseOnFail)
                        Debug.Break();
                }
            }
        }

        /// <summary>
        /// The timestamp is local time in month/day/year order with a 24-hour clock.
        /// </summary>
        private string formatString(string prefix, string type, string mesage, params object[] args)
        {
            // The message is a format string only when arguments come with it, so a message alone
            // may hold literal braces.
            return prefix + DateTime.Now.ToString("MM/dd/yy H:mm:ss") + " [HFrameLogger] " + type + ": " + (args.Length > 0 ? string.Format(mesage, args) : mesage);
        }
    }
}
