/*
 * Shows a search screen whose only wired control opens Options, forwarding the LngID and ProfileID
 * extras it received.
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
    public class SearchAdsLevel1 : Activity
    {
        private string LngID;
        private string ProfileID;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");

                SetContentView(Resource.Layout.SearchAdsLevel1);

                Button btnOptions = FindViewById<Button>(Resource.Id.btnOptions);
                btnOptions.Click += btnOptions_Click;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// There is no try block here, unlike OnCreate. No Finish is called, so this screen stays
        /// under Options.
        /// </summary>
        private void btnOptions_Click(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(Options));
            intent.PutExtra("LngID", LngID);
            intent.PutExtra("ProfileID", ProfileID);
            StartActivity(intent);
        }
    }
}
