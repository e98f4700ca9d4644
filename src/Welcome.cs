/*
 * Shows the first screen, with a login and a register button; each opens its screen and hands on
 * the language id this screen was started with, or null if none was passed.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Welcome : Activity
    {
        private string LngID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // Read once here, so both buttons pass on the same value for the screen's whole
                // life.
                LngID = Intent.GetStringExtra("LngID");

                SetContentView(Resource.Layout.Welcome);

                Button btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
                Button btnRegister = FindViewById<Button>(Resource.Id.btnRegister);

                btnLogin.Click += btnLogin_Click;
                btnRegister.Click += btnRegister_Click;
            }
            catch (Exception ex) { }
        }
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // This screen is not finished, so it stays below the one started and back returns to
            // it.
            Intent intent = new Intent(this, typeof(Login));
            intent.PutExtra("LngID", LngID);
            StartActivity(intent);
        }
        private void btnRegister_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Register));
            intent.PutExtra("LngID", LngID);
            StartActivity(intent);
        }
    }
}
