// Stand-in for the Crittercism crash-reporting SDK for Android: nothing is sent anywhere.
using System;

public static class CrittercismAndroid
{
    public static void Init(string appId) { }

    public static void LogHandledException(Exception e) { }
}
