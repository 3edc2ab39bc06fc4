/*
 * Shows a PDF link handed in by the launching Intent inside a WebView, and lets the user mail that
 * link to their own address from the options menu. OnCreate reads the "URL" and "Name" extras into
 * fields, and EmailDocument later reuses them to build the subject and body, so it depends on
 * OnCreate having run. The menu is rebuilt each time it is prepared, and only the email item is
 * handled here; every other item goes to the base class.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace fitness_android
{
	[Activity(Label = "Documents")]
	public class FoodDocActivity : Activity
	{
		// =========================================================================================================
		//  CONSTRUCTOR
		// =========================================================================================================

		public FoodDocActivity ()
				: base()
		{

		}

		// =========================================================================================================
		//  PRIVATE VARIABLES
		// =========================================================================================================

		private string mURL;
		/// <summary>
		/// Set in OnCreate from the "Name" extra; it names the document in the email subject and
		/// body.
		/// </summary>
		private string mName;

		// =========================================================================================================
		//  OVERRIDEN METHODS
		// =========================================================================================================

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			// Create your application here

			SetContentView(Resource.Layout.documentView);

			var documentView = this.FindViewById<WebView>(Resource.Id.DocumentView);
			// Setting a plain WebViewClient keeps page navigation inside this WebView instead of
			// handing it to an outside browser.
			documentView.SetWebViewClient (new WebViewClient ());
			documentView.Settings.JavaScriptEnabled = true;

			// Both extras must be present: with no extras at all Extras is null, and a missing
			// "URL" key leaves mURL null before the Contains check below.
			mURL = this.Intent.Extras.GetString("URL");
			mName = this.Intent.Extras.GetString("Name");

			// Only PDF links are loaded, through the Google Docs viewer so the WebView can render
			// them; the link is escaped so its own query (the signature) stays in it. Other URLs
			// leave the view blank.
			if (mURL.Contains (".pdf")) {
				// Escaping turns a link part like ".pdf?sig=x" into ".pdf%3Fsig%3Dx", so the whole
				// link travels as the single url parameter.
				documentView.LoadUrl ( "http://docs.google.com/gview?embedded=true&url=" + System.Uri.EscapeDataString (mURL));
			}
		}

		// =========================================================================================================
		//  EVENT METHODS
		// =========================================================================================================

		public override bool OnPrepareOptionsMenu (IMenu menu)
		{
			// Called each time the menu opens, so the items are cleared before they are inflated.
			menu.Clear ();
			// The menu comes from the foodDocumentMenu resource; its email item is matched in
			// OnOptionsItemSelected.
			MenuInflater.Inflate (Resource.Menu.foodDocumentMenu, menu);
			return base.OnPrepareOptionsMenu (menu);
		}
			
		public override bool OnOptionsItemSelected (IMenuItem item)
		{
			int id = item.ItemId;
			// Returning true marks the email item as consumed.
			if (id == Resource.Id.foodDocEmailToSelfButton)
			{
				EmailDocument ();
				return true;
			}

			return base.OnOptionsItemSelected (item);
		}

		// =========================================================================================================
		//  PRIVATE METHODS
		// =========================================================================================================

		private void EmailDocument() {
			// ActionSend with the "message/rfc822" type set below lets the system offer apps that
			// handle mail.
			var email = new Intent(Android.Content.Intent.ActionSend);
			// ExtraEmail takes an array of addresses; here it holds only the signed-in user's
			// email, so the message goes to the user.
			email.PutExtra(Android.Content.Intent.ExtraEmail, new []{ fitness_core.User.SharedUser.Email });
			email.PutExtra(Android.Content.Intent.ExtraSubject, "D.E.A.N.A. Fit Nutrition Guide: " + mName );
			// The body embeds the stored URL inside an HTML anchor.
			email.PutExtra(Android.Content.Intent.ExtraText, "Here is a link to your " + mName + " document: <a href='" + mURL + "'>Click Here</a>.");
			email.SetType("message/rfc822");
			StartActivity(email);
		}
	}
}
