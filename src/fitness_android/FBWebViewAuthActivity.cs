/*
 * Runs a token-only OAuth log-in in a WebView. OnCreate builds the dialog address from the AppId
 * and ExtendedPermissions extras and loads it. The nested client checks the start of every
 * navigation; when the redirect address comes up, it reads the token from the URL, sets the
 * activity result and finishes. Pages before the redirect are left to load normally.
 */
using System;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Webkit;

namespace fitness_android
{
	/// <summary>
	/// Shows Facebook's log-in dialog and returns the access token from its redirect as the
	/// "AccessToken" extra; a refusal, or backing out, returns Canceled.
	/// </summary>
	[Activity (Label = "Facebook")]
	public class FBWebViewAuthActivity : Activity
	{
		private const string cRedirectUrl = "https://www.facebook.com/connect/login_success.html";

		class AuthWebViewClient : WebViewClient
		{
			FBWebViewAuthActivity mParent;

			public AuthWebViewClient(FBWebViewAuthActivity parent) : base()
			{
				mParent = parent;
			}

			/// <summary>
			/// OnPageStarted runs when a navigation begins, so the redirect is caught before its
			/// page finishes loading.
			/// </summary>
			public override void OnPageStarted(WebView view, string url, Bitmap favicon)
			{
				base.OnPageStarted(view, url, favicon);
				// This is a prefix test, so the redirect still matches when a query or fragment
				// follows it, as it does when the token comes back.
				if (!url.StartsWith(cRedirectUrl))
				{
					return;
				}

				// With "...login_success.html#access_token=AB%2FC&expires_in=60", group 1 is
				// "AB%2FC". The match stops at the next '&', and unescaping gives "AB/C".
				Match token = Regex.Match(url, "[#&]access_token=([^&]+)");
				if (token.Success)
				{
					Intent data = new Intent();
					data.PutExtra("AccessToken", Uri.UnescapeDataString(token.Groups[1].Value));
					mParent.SetResult(Result.Ok, data);
				}
				else
				{
					mParent.SetResult(Result.Canceled);
				}
				// Finish runs on both branches, so the redirect page never stays on screen.
				mParent.Finish();
			}
		}

		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			SetContentView(Resource.Layout.FBWebViewAuth);

			WebView webView = FindViewById<WebView>(Resource.Id.webView);
			webView.Settings.JavaScriptEnabled = true;
			webView.SetWebViewClient(new AuthWebViewClient(this));
			// The redirect_uri value is escaped because its ':' and '/' sit inside a query.
			// response_type=token puts the token in the fragment, which the client's pattern
			// reads. A missing extra is null, and concatenation turns it into empty text.
			webView.LoadUrl("https://www.facebook.com/dialog/oauth?client_id=" + Intent.GetStringExtra("AppId")
				+ "&redirect_uri=" + Uri.EscapeDataString(cRedirectUrl) + "&response_type=token&display=touch&scope="
				+ Intent.GetStringExtra("ExtendedPermissions"));
		}
	}
}
