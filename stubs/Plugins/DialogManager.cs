// Stand-in for the device's native dialog: logs the message with its buttons and keeps the
// callback until the host answers it.
using System;
using UnityEngine;

public class DialogManager
{
	static DialogManager instance;
	public static DialogManager Instance { get { return instance ?? (instance = new DialogManager()); } }

	string decide = "Yes", cancel = "No", close = "Close";
	Action<bool> pending;

	public void SetLabel(string decide, string cancel, string close)
	{
		this.decide = decide;
		this.cancel = cancel;
		this.close = close;
	}
	public void ShowSelectDialog(string message, Action<bool> callback)
	{
		pending = callback;
		Debug.Log("[DialogManager] " + message + " [" + decide + "] [" + cancel + "]");
	}
	public void ShowSubmitDialog(string message, Action<bool> callback)
	{
		pending = callback;
		Debug.Log("[DialogManager] " + message + " [" + close + "]");
	}

	/// <summary>The host answers the open dialog: yes is decide or close, no is cancel. False when none is open.</summary>
	public bool Answer(bool yes)
	{
		Action<bool> callback = pending;
		pending = null;
		if (callback != null) callback(yes);
		return callback != null;
	}
}
