// Stand-in for UniWebView, the device's native web view: a plain replacement that shows nothing.
// It keeps the address, whether it is shown and the pages visited; a load succeeds for any
// non-empty address. Host.WebMessage and Host.WebClose play the page and the user.
using System.Collections.Generic;
using UnityEngine;

public class UniWebViewMessage
{
	public string rawMessage;
	public string path;

	// "uniwebview://close?a=b" has the path "close".
	public UniWebViewMessage(string raw)
	{
		rawMessage = raw;
		string rest = raw.Substring(raw.IndexOf("://") + 3);
		path = rest.Split('?')[0];
	}
}

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);
	public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event ReceivedMessageDelegate OnReceivedMessage;
	public event LoadCompleteDelegate OnLoadComplete;
	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;
	public bool shown;
	public bool toolBarShown;
	public readonly List<string> history = new List<string>();
	int page = -1;

	public void Show() { shown = true; }
	public void Hide() { shown = false; }
	public void ShowToolBar(bool animate) { toolBarShown = true; }

	public void Load()
	{
		if (string.IsNullOrEmpty(url))
		{
			if (OnLoadComplete != null) OnLoadComplete(this, false, "No address to load.");
			return;
		}
		history.RemoveRange(page + 1, history.Count - page - 1);
		history.Add(url);
		page = history.Count - 1;
		if (OnLoadComplete != null) OnLoadComplete(this, true, null);
	}

	public void GoBack() { if (page > 0) url = history[--page]; }
	public void GoForward() { if (page < history.Count - 1) url = history[++page]; }

	internal void Receive(UniWebViewMessage message) { if (OnReceivedMessage != null) OnReceivedMessage(this, message); }
	internal bool AskToClose() { return OnWebViewShouldClose == null || OnWebViewShouldClose(this); }
}
