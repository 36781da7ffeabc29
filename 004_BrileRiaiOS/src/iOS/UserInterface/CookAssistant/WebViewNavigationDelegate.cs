/*
 * Subclasses WKNavigationDelegate to take over WebKit's per-navigation policy callback, which
 * receives the handler for the allow-or-cancel decision.
 */
using System;
using BrileRia.Core.IoT;
using WebKit;

namespace BrileRia.iOS.UserInterface.CookAssistant
{
    public class WebViewNavigationDelegate : WKNavigationDelegate
    {
        public override void DecidePolicy(WKWebView webView, WKNavigationAction navigationAction, Action<WKNavigationActionPolicy> decisionHandler)
        {

        }
    }
}
