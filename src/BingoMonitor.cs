/*
 * Collects monitoring lines for the client bug reports. bingomonitor gathers the run-time lines
 * (server answers, connection trouble); josnbingomonitor gathers the JSON keys that a parser could
 * not find. LoadFile shares both lists, and LogReport is the text a report sends.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BingoMonitor
{
	public static BingoMonitor bingomonitor = new BingoMonitor();
	public static BingoMonitor josnbingomonitor = new BingoMonitor();

	public List<string> monitorstring = new List<string>();

	public string LogReport
	{
		get { return string.Join("\n", monitorstring.ToArray()); }
	}

	public void AddLine(string message)
	{
		monitorstring.Add(DateTime.Now.ToString("HH:mm:ss") + " " + message);
	}
}
