// Stand-in for the app store's billing service, which is not rebuilt: it answers that nothing was
// bought; only a test's own call may say otherwise.
using System;

namespace UnityEngine.Purchasing
{
    public static class Store
    {
        internal static bool bought;

        public static void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[store] restore: " + (bought ? "purchase found" : "nothing bought"));
            callback(bought);
        }
    }
}

namespace Stores { }
