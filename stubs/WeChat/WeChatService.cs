// Stand-in for the WeChat payout and login service behind the game's own WeChatContral: every withdrawal is
// answered with NextWithdrawCode ("1" = success; only a test sets another), login gives the plain player
// "Player" with a user id derived from this machine's save folder.
using System;
using System.IO;
using UnityEngine;

namespace WeChatStandIn
{
    public static class WeChatService
    {
        /// <summary>The answer to every withdrawal; settable by tests only.</summary>
        public static string NextWithdrawCode = "1";

        /// <summary>Asks for a payout of money; result gets the service's answer code.</summary>
        public static void Withdraw(string key, float money, Action<string> result)
        {
            result?.Invoke(NextWithdrawCode);
        }

        /// <summary>The logged-in player's name and user id (a stable FNV-1a hash of the full persistentDataPath).</summary>
        public static (string name, string userId) Login()
        {
            uint hash = 2166136261;
            foreach (char c in Path.GetFullPath(Application.persistentDataPath))
                hash = (hash ^ c) * 16777619;
            return ("Player", (hash % 100000000).ToString("00000000"));
        }
    }
}
