/*
 * Starts in-app purchases and finishes transactions by calling native iOS functions linked into
 * the app binary through __Internal.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IosIapManager : MonoBehaviour {
    [DllImport("__Internal")]
    static extern void PayById(string payid);

    [DllImport("__Internal")]
    static extern void completeTransaction(string transactionIdentifier);

    public static void IosPay(string pid) {
        PayById (pid);
    }

    /// <summary>
    /// Hands the identifier straight to the native side so that transaction is marked complete.
    /// </summary>
    public static void OverPay(string transactionIdentifier) {
        completeTransaction (transactionIdentifier);
    }
}
