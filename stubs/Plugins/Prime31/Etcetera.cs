// Stand-in for Prime31's Etcetera plug-in for Android (native alerts and the review prompt, which
// print their title and text to standard output), Prime31.Utils.logObject, and the namespace
// P31RestKit, which the game imports without using a type from it.
using System;
using UnityEngine;

public class EtceteraAndroid
{
    public static void showAlert(string title, string message, string positiveButton)
    {
        Console.WriteLine("[Alert] " + title + ": " + message + " [" + positiveButton + "]");
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        Console.WriteLine("[Alert] " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
    }

    public static void askForReviewNow(string title, string message, bool isAmazonAppStore = false)
    {
        Console.WriteLine("[Review] " + title + ": " + message);
    }
}

namespace Prime31
{
    public static class Utils
    {
        /// <summary>Logs the object as JSON text (lists as arrays).</summary>
        public static void logObject(object obj)
        {
            Debug.Log(SimpleJson.JsonText.Write(obj));
        }
    }
}

namespace P31RestKit
{
    /// <summary>Only there so that the namespace exists for the game's using directives.</summary>
    internal static class NamespaceMarker { }
}
