/*
 * Static helper that forwards a tip text and optional callback to WarningBox.create.
 */
using System;

public class NetworkWaiting
{
	public NetworkWaiting()
	{
	}

	public static void showWarningBox(string tipText, System.Action callback = null)
	{
		WarningBox.create(tipText, callback);
	}
}
