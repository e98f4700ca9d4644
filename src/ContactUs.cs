/*
 * Shows a contact page whose HTML comes from the web service. OnCreate reads the language from the
 * intent, sets up the toolbar and starts an asynchronous GetItems request. The completion handler
 * loads the first returned item's Details into the web view, wrapped for right-to-left layout when
 * the language is "2". The toolbar back button closes the screen.
 */
using System;
using System.Data;
using System.Web.Services;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Android.Database;
using Android.Locations;
using Android.Provider;
using Android.Graphics;
using Android.Graphics.Drawables;

using Java.Net;

using Welnetec.Droid.DT;
using Welnetec.Droid.BL;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ContactUs : Activity
    {
        String LngID;
        String ProfileID;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // LngID comes only from the launching intent and is null if the extra is absent.
                // The completion handler reads it later to choose the text direction.
                LngID = Intent.GetStringExtra("LngID");
                SetContentView(Resource.Layout.ContactUs);
                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                TextView lblToolBarTitle = FindViewById<TextView>(Resource.Id.lblToolBarTitle);
                Typeface androidFont = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontName));
                lblToolBarTitle.SetTypeface(androidFont, TypefaceStyle.Normal);
                imbToolBarBack.Click += imbToolBarBack_Click;
                
                WSDB ws = new WSDB();
                // The handler is attached before GetItemsAsync starts the request, so the
                // completion cannot arrive unhandled. The service credentials come from string
                // resources.
                ws.GetItemsCompleted += ws_GetItemsCompleted;
                ws.GetItemsAsync(Resources.GetString(Resource.String.ServiceUserName), Resources.GetString(Resource.String.ServicePassword), "10", "1", LngID);
            }
            catch (Exception Ex)
            {
            }
        }
        /// <summary>
        /// This runs when the request completes; on an error or null result the catch says that
        /// something went wrong, and the web view stays blank.
        /// </summary>
        void ws_GetItemsCompleted(object sender, GetItemsCompletedEventArgs e)
        {
            try
            {
                Spinner spnCat = FindViewById<Spinner>(Resource.Id.spnCat);
                EditText txtName = FindViewById<EditText>(Resource.Id.txtName);
                EditText txtMessage = FindViewById<EditText>(Resource.Id.txtMessage);
                WebView webView = FindViewById<WebView>(Resource.Id.webView);

                // Only the first item is used because the loop body ends with break. An empty
                // result loads nothing and the web view stays blank.
                foreach (var item in e.Result)
                {
                    String Details = item.Details;
                    if (LngID == "2")
                    {
                        // For language "2" the HTML is wrapped in an html element with dir='rtl'
                        // so it lays out right-to-left. Any other value, including null, leaves
                        // the returned HTML as it is.
                        Details = "<html dir='rtl'>" + Details + "</html>";
                    }
                    // LoadData takes the HTML base64-encoded, so that '%' and '#' in it are not read as
                    // URL syntax, and the mime type names utf-8 so Arabic characters display correctly.
                    webView.LoadData(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Details)), "text/html; charset=utf-8", "base64");
                    break;
                }

            }
            catch (Exception Ex)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        void imbToolBarBack_Click(object sender, EventArgs e)
        {
            // Finish closes this screen and returns to the activity that started it.
            Finish();
        }
    }
}
