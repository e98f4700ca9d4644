using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConfirmAccount : Activity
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

                SetContentView(Resource.Layout.ConfirmAccount);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                imbToolBarBack.Click += imbToolBarBack_Click;
            }
            catch (Exception ex) { }
        }
        private void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
