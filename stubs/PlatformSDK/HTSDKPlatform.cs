// Stand-in for the partner platform SDK (the Android Java class com.jaldelio.HTSDK), reached through
// the AndroidJavaClass/AndroidJavaObject stand-in. Sign-in answers at once for the account named by
// the GAMECLIENT_ACCOUNT environment variable (default "player1") by sending "token|uid" to the
// "HTSDKCallBack" object, as the device's UnitySendMessage would; the uid is the account name and the
// token is TokenFor(account), which a game-server stand-in checks the same way. Payment answers unpaid:
// nothing is charged here (only a test's call on the game-server stand-in confirms an order).
// Exit (SDKExitGame) confirms at once, with "OnGameExitConfirm" to the same object.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace PlatformSDK
{
    public class HTSDKPlatform
    {
        private static HTSDKPlatform m_instance = null;

        public static HTSDKPlatform GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = new HTSDKPlatform();
            }
            return m_instance;
        }

        /// <summary>The platform's sign-in token for an account: lowercase hex SHA-1 of "HTSDK|" + account.</summary>
        public static string TokenFor(string account)
        {
            return Convert.ToHexStringLower(SHA1.HashData(Encoding.UTF8.GetBytes("HTSDK|" + account)));
        }

        public void SDKLogin()
        {
            string szAccount = Environment.GetEnvironmentVariable("GAMECLIENT_ACCOUNT");
            if (string.IsNullOrEmpty(szAccount))
            {
                szAccount = "player1";
            }
            GameObject.Find("HTSDKCallBack").SendMessage("OnSDKLoginSuccess", TokenFor(szAccount) + "|" + szAccount);
        }

        /// <summary>The platform's exit: confirmed at once (no dialog here) through the "HTSDKCallBack" object.</summary>
        public void SDKExitGame()
        {
            GameObject.Find("HTSDKCallBack").SendMessage("OnGameExitConfirm");
        }

        /// <summary>The order stays unpaid: nothing is charged and no answer is sent.</summary>
        public void SDKPay(string orderSerial, float price, string pID, string serverID, string name, string description, string uBalance, string vip, string lv)
        {
        }
    }
}
