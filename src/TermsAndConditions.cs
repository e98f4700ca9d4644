/*
 * Shows the terms and conditions. It takes the language id from the starting intent and asks the
 * WSDB web service, without blocking, for the items of group "11". When the completed event fires,
 * it loads the HTML of the first item returned into the web view. The toolbar's back button closes
 * the screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Welnetec.Droid.DT;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class TermsAndConditions : Activity
    {
        private string LngID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                SetContentView(Resource.Layout.TermsAndConditions);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                imbToolBarBack.Click += imbToolBarBack_Click;

                // The terms are the item group "11", shown as ContactUs shows its group "10".
                WSDB ws = new WSDB();
                ws.GetItemsCompleted += ws_GetItemsCompleted;
                ws.GetItemsAsync(Resources.GetString(Resource.String.ServiceUserName), Resources.GetString(Resource.String.ServicePassword), "11", "1", LngID);
            }
            catch (Exception ex) { }
        }
        private void ws_GetItemsCompleted(object sender, GetItemsCompletedEventArgs e)
        {
            try
            {
                WebView webView = FindViewById<WebView>(Resource.Id.webView);
                // The loop stops after the first item, so an empty result leaves the page blank
                // and later items are never shown.
                foreach (var item in e.Result)
                {
                    string Details = item.Details;
                    // Language "2" gets the text wrapped in an html element marked right-to-left;
                    // any other or missing id shows it as sent.
                    if (LngID == "2")
                    {
                        Details = "<html dir='rtl'>" + Details + "</html>";
                    }
                    // Passing the HTML as base64 of its UTF-8 bytes keeps LoadData from reading
                    // '#', '%' or non-ASCII characters as URL encoding.
                    webView.LoadData(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Details)), "text/html; charset=utf-8", "base64");
                    break;
                }
            }
            catch (Exception ex) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
        }
        private void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
