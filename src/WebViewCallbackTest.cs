/*
 * Implements the web view callback interface by logging each page load start, finish and failure
 * along with its URL.
 */
using UnityEngine;
using Kogarasi.WebView;

internal class WebViewCallbackTest : IWebViewCallback {

	public void onLoadStart(string url) {
		Debug.Log("call onLoadStart : " + url);
	}

	public void onLoadFinish(string url) {
		Debug.Log("call onLoadFinish : " + url);
	}
	
	public void onLoadFail(string url) {
		Debug.Log("call onLoadFail : " + url);
	}
}
