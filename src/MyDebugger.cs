/*
 * Keeps a static in-memory log of calls: each entry pairs a label with text built from name/value
 * arguments and the method chain above the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

public static class MyDebugger
{
    public static List<KeyValuePair<string, string>> logs = new List<KeyValuePair<string, string>>();

    public static void Tracker(params object[] list)
    {
        if (list == null)
            list = new object[0];
        // Calls labelled "SavedKeys" are not recorded.
        if (list.Length > 0 && list[0] != null && list[0].ToString() == "SavedKeys")
            return;


        var sb = new System.Text.StringBuilder();
        var trace = new StackTrace();
        sb.Append("(");
        StackFrame frame;
        MethodBase method;

        #region NullChecking
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i] == null)
                list[i] = "null";
        }
        #endregion

        #region ArgPlot
        if (list != null && list.Length > 1)
        {
            // After the label, names and values must pair up, so an even total logs a notice and
            // records no pairs.
            if (list.Length % 2 == 0)
            {
                UnityEngine.Debug.Log("Invalid number of parameters in Tracker");
            }
            else
            {
                for (int i = 1; i < list.Length; i++)
                {
                    if (i > 1)
                        sb.Append(", ");
                    // The index advances twice per pair: ("Buy","id",7,"n",2) gives "id: 7, n: 2".
                    sb.AppendFormat("{0}: {1}", list[i++].ToString(), list[i].ToString());
                }
            }
        }
        #endregion

        sb.Append(")<=");

        // Frame 0 is Tracker and frame 1 its caller, so the chain starts one level higher.
        for (int i = 2; i < trace.FrameCount; i++)
        {
            frame = trace.GetFrame(i);
            method = frame.GetMethod();
            sb.Append(method.Name);
            sb.Append("(" + method.DeclaringType.Name + ")");
            sb.Append(" / ");
        }
        frame = trace.GetFrame(1);
        method = frame.GetMethod();
        // Without arguments the caller's method name is the key.
        logs.Add(new KeyValuePair<string, string>((list.Length > 0) ? list[0].ToString() : method.Name, sb.ToString()));
    }
}
