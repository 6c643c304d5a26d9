// Stand-in for AnySDK (namespace anysdk), not the real SDK: sign-in, billing and share answer their listener a frame later; billing answers unpaid (code 1) unless a test sets AnySDKIAP.PayCode = 0.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace anysdk
{
    public class AnySDK
    {
        private static readonly AnySDK Instance = new AnySDK();

        private string mAppKey;

        public static AnySDK getInstance()
        {
            return Instance;
        }

        public void init(string appKey, string appSecret, string privateKey, string oauthLoginServer)
        {
            mAppKey = appKey;
            Debug.Log("AnySDK: init appKey=" + appKey + " oauth=" + oauthLoginServer);
        }

        public void loadALLPlugin()
        {
            Debug.Log("AnySDK: plug-ins loaded (user, iap, share) for appKey=" + mAppKey);
        }
    }

    // The callback target a plug-in answers to, and the way it answers: SendMessage(method, "code=N&msg=text") in a later frame.
    internal sealed class Listener
    {
        private MonoBehaviour mTarget;
        private string mMethod;

        public void Set(MonoBehaviour target, string method)
        {
            mTarget = target;
            mMethod = method;
        }

        public void Answer(string plugin, int code, string msg)
        {
            string text = AnySDKUtil.dictionaryToString(code, msg);
            Debug.Log("AnySDK: " + plugin + " answers " + text);
            Host.Post(() =>
            {
                // The listener set when the answer arrives gets it, as with the SDK's native callback.
                if (mTarget == null || string.IsNullOrEmpty(mMethod))
                {
                    Debug.Log("AnySDK: " + plugin + " has no listener for " + text);
                    return;
                }
                mTarget.SendMessage(mMethod, text);
            });
        }
    }

    public class AnySDKUser
    {
        // The sign-in answer: 2 = signed in. A test may set another code.
        public static int LoginCode = 2;

        private static readonly AnySDKUser Instance = new AnySDKUser();
        private readonly Listener mListener = new Listener();

        public static AnySDKUser getInstance()
        {
            return Instance;
        }

        public void setListener(MonoBehaviour target, string method)
        {
            mListener.Set(target, method);
        }

        public void login()
        {
            int code = LoginCode;
            mListener.Answer("user", code, code == 2 ? "signed in" : "sign-in not done");
        }
    }

    public class AnySDKIAP
    {
        // The payment answer: 1 = failed, nothing paid. Only a test's own call sets 0 = paid.
        public static int PayCode = 1;

        private const string PluginId = "StandInPay";

        private static readonly AnySDKIAP Instance = new AnySDKIAP();
        private readonly Listener mListener = new Listener();
        private int mOrderCount;
        private string mOrderId = string.Empty;

        public static AnySDKIAP getInstance()
        {
            return Instance;
        }

        public void setListener(MonoBehaviour target, string method)
        {
            mListener.Set(target, method);
        }

        // One payment plug-in.
        public List<string> getPluginId()
        {
            return new List<string> { PluginId };
        }

        // The order id of the last payment started.
        public string getOrderId(string pluginId)
        {
            return mOrderId;
        }

        // Starts an order and answers PayCode: 1 (unpaid) unless a test set 0 (paid).
        public void payForProduct(Dictionary<string, string> info, string pluginId)
        {
            mOrderCount++;
            mOrderId = "order-" + mOrderCount;
            string product = info != null && info.ContainsKey("Product_Name") ? info["Product_Name"] : string.Empty;
            int code = PayCode;
            mListener.Answer("iap", code, code == 0 ? "paid " + product + " " + mOrderId : "unpaid " + product + " " + mOrderId);
        }

        // Forgets the last order, so a repeated delivery of it is not taken for a new one.
        public void resetPayState()
        {
            Debug.Log("AnySDK: iap pay state reset (order " + mOrderId + " dropped)");
            mOrderId = string.Empty;
        }
    }

    public class AnySDKShare
    {
        // The share answer: 0 = shared. A test may set another code.
        public static int ShareCode = 0;

        private static readonly AnySDKShare Instance = new AnySDKShare();
        private readonly Listener mListener = new Listener();

        public static AnySDKShare getInstance()
        {
            return Instance;
        }

        public void setListener(MonoBehaviour target, string method)
        {
            mListener.Set(target, method);
        }

        public void share(Dictionary<string, string> info)
        {
            string title = info != null && info.ContainsKey("title") ? info["title"] : string.Empty;
            int code = ShareCode;
            mListener.Answer("share", code, code == 0 ? "shared " + title : "not shared " + title);
        }
    }

    public class AnySDKUtil
    {
        // Reads "code=N&msg=text" (values escaped as in a URL query) into code and msg entries.
        public static Dictionary<string, string> stringToDictionary(string message)
        {
            Dictionary<string, string> table = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(message)) return table;
            foreach (string pair in message.Split('&'))
            {
                int equals = pair.IndexOf('=');
                if (equals <= 0) continue;
                table[pair.Substring(0, equals)] = Uri.UnescapeDataString(pair.Substring(equals + 1));
            }
            return table;
        }

        internal static string dictionaryToString(int code, string msg)
        {
            StringBuilder text = new StringBuilder();
            text.Append("code=").Append(code).Append("&msg=").Append(Escape(msg ?? string.Empty));
            return text.ToString();
        }

        // Only the characters that would break the format are escaped, so the text stays readable.
        private static string Escape(string value)
        {
            return value.Replace("%", "%25").Replace("&", "%26").Replace("=", "%3D");
        }
    }
}
