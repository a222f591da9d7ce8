// Stand-in for the Android bridge and phone (AndroidJavaClass/Object): logs every call, answers from this machine, never pays.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        /// <summary>Every call made on the device, as "method(arg1,arg2)".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>The phone calling back into the game (after a payment, a login ...).</summary>
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            Debug.Log("UnitySendMessage " + objectName + "." + method + "(" + arg + ")");
            GameObject go = GameObject.Find(objectName);
            if (go == null) Debug.LogError("UnitySendMessage: no object named " + objectName);
            else go.SendMessage(method, arg);
        }

        // A stable id made from this machine's host name.
        internal static string DeviceId
        {
            get
            {
                byte[] h = SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(h, 0, 8).ToLowerInvariant();
            }
        }

        internal static object Answer(string className, string method, object[] args, Type type)
        {
            string call = method + "(" + string.Join(",", args.Select(a => Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))) + ")";
            Calls.Add(call);
            Debug.Log("AndroidDevice " + className + ": " + call);
            if (type == null) return null;
            string answer = null;
            switch (method)
            {
                case "GetDeviceID": answer = DeviceId; break;
                case "getMusicEnabled": answer = "true"; break;
            }
            if (type == typeof(string)) return answer ?? "";
            if (answer != null) try { return Convert.ChangeType(answer, type); } catch (Exception) { }
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>
        /// Unlike Unity's AndroidJavaObject, nothing reaches Java: each call is only logged in
        /// AndroidDevice.Calls and answered by Answer, giving a host-name hash for GetDeviceID,
        /// "true" for getMusicEnabled, "" for other string results and default values otherwise.
        /// </summary>
        public void Call(string methodName, params object[] args) { AndroidDevice.Answer(className, methodName, args ?? new object[0], null); }
        public T Call<T>(string methodName, params object[] args) { return (T)AndroidDevice.Answer(className, methodName, args ?? new object[0], typeof(T)); }

        // UnityPlayer.currentActivity is the device; other fields read as empty.
        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject) && fieldName == "currentActivity") return (T)(object)new AndroidJavaObject("currentActivity");
            return typeof(T) == typeof(string) ? (T)(object)"" : default(T);
        }

        /// <summary>
        /// Frees nothing, unlike Unity, which releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
