/*
 * Launcher activity that decides which screen comes first. It reads the saved user name, password
 * and language, then either logs in again through the web service or goes straight to Welcome. A
 * successful login opens SearchAdsLevel1 with the language and profile returned by the server, and
 * any other outcome opens Welcome. Before each navigation, InitializeCulture switches the locale
 * by LngID, and LngID is passed on as an intent extra.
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

using Java.Net;

using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;

using Xamarin.Essentials;

using Welnetec.Droid.DT;
using Welnetec.Droid.BL;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/Theme.Splash", ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        String LngID;
        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);                        
            LoadStartPage();
        }
        /// <summary>
        /// This method is async void and awaits the secure-storage read. An exception before or
        /// after the await lands in the empty catch, and then no next screen is started.
        /// </summary>
        private async void LoadStartPage()
        {
            try
            {
                // User name, language and country code share the private "WelnetecApp"
                // preferences file, which the log-out in Options also rewrites; the password is
                // kept in the secure storage.
                ISharedPreferences accountDetails = Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private);
                string UserName = accountDetails.GetString("Welnetec:UserName", null);
                string Password = await SecureStorage.GetAsync("Welnetec:Password");
                string LngCode = accountDetails.GetString("Welnetec:CountryISO", null);
                LngID = accountDetails.GetString("Welnetec:LngID", null);

                // An absent or empty saved language falls back to "2", which InitializeCulture
                // maps to ar-JO.
                if(String.IsNullOrEmpty(LngID))
                {
                    LngID = "2";
                }

                // Only a missing user-name key goes straight to Welcome. The empty string written
                // by log-out is not null, so it still takes the login path, with a null password
                // once secure storage no longer holds one.
                if (UserName != null)
                {
                    WSDB ws = new WSDB();
                    ws.LoginCompleted += Ws_LoginCompleted;
                    ws.LoginAsync(Resources.GetString(Resource.String.ServiceUserName), Resources.GetString(Resource.String.ServicePassword),UserName, Password, LngCode);
                }
                else
                {
                    InitializeCulture(LngID);
                    var intent = new Intent(this, typeof(Welcome));
                    intent.PutExtra("LngID", LngID);
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {

            }
        }
        public void onResume()
        {
            onResume();
            LoadStartPage();
        }
        void Ws_LoginCompleted(object sender, LoginCompletedEventArgs e)
        {
            try
            {
                // Only a ReturnValue of exactly "1" counts as success; any other value, including
                // a rejected stored password, and a failed call lead to Welcome.
                if (e.Error == null && e.Result.ReturnValue == "1")
                {
                    // The server's LngID replaces the local value, so the locale and the next
                    // screen follow the account's language.
                    LngID = e.Result.LngID;
                    InitializeCulture(LngID);
                    var intent = new Intent(this, typeof(SearchAdsLevel1));
                    intent.PutExtra("LngID", LngID);
                    intent.PutExtra("ProfileID", e.Result.ProfileID);
                    StartActivity(intent);
                }
                else
                {
                    ISharedPreferences accountDetails = Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private);
                    // Without a stored language the field's default ("2") is used.
                    string LngID = accountDetails.GetString("Welnetec:LngID", this.LngID);
                    InitializeCulture(LngID);
                    var intent = new Intent(this, typeof(Welcome));
                    intent.PutExtra("LngID", LngID);
                    StartActivity(intent);
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void InitializeCulture(string LngID)
        {
            try
            {
                // "2" gives ar-JO. Any other LngID, including null, keeps en-US.
                string LngCode = "en";
                string LngCountry = "US";
                if (LngID == "2")
                {
                    LngCode = "ar";
                    LngCountry = "JO";
                }
                var locale = new Java.Util.Locale(LngCode, LngCountry);
                // Both the Java default locale and the base context's resource configuration are
                // changed, so resource strings loaded afterwards come from the chosen language.
                Java.Util.Locale.Default = locale;
                var config = new Android.Content.Res.Configuration { Locale = locale };
                BaseContext.Resources.UpdateConfiguration(config, BaseContext.Resources.DisplayMetrics);
            }
            catch (Exception Ex)
            {
            }
        }
    }
}
