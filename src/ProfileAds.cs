/*
 * Lists a profile's ads fetched from the web service and, on a tap, opens the edit or the renew
 * screen for that ad. OnCreate reads the LngID, ProfileID and DMLType extras and starts
 * GetProfileAdsAsync. The completion handler fills lstAds and the row names in the same order, so
 * a row position indexes both. The click handler forwards LngID, ProfileID and AdID and then
 * closes this screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Welnetec.Droid.DT;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProfileAds : Activity
    {
        private string LngID;
        private string ProfileID;
        private string DMLType;
        /// <summary>
        /// Parallel to the adapter rows; the click handler indexes it with the tapped position.
        /// </summary>
        private List<DT_Ads> lstAds = new List<DT_Ads>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");
                // "1" opens the chosen ad for editing, "2" for renewing.
                DMLType = Intent.GetStringExtra("DMLType");

                SetContentView(Resource.Layout.ProfileAds);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                imbToolBarBack.Click += imbToolBarBack_Click;

                WSDB ws = new WSDB();
                ws.GetProfileAdsCompleted += ws_GetProfileAdsCompleted;
                // The service credentials come from string resources. The reply arrives in
                // ws_GetProfileAdsCompleted.
                ws.GetProfileAdsAsync(Resources.GetString(Resource.String.WSUser), Resources.GetString(Resource.String.WSPassword), ProfileID, LngID);
            }
            catch (Exception ex) { }
        }
        private void ws_GetProfileAdsCompleted(object sender, GetProfileAdsCompletedEventArgs e)
        {
            try
            {
                ListView lvAds = FindViewById<ListView>(Resource.Id.lvAds);
                List<string> Names = new List<string>();
                // e.Result throws if the call failed or was cancelled, and a null array throws
                // here too; both land in the catch that shows MsgError.
                foreach (DT_Ads Ad in e.Result)
                {
                    lstAds.Add(Ad);
                    // Each row reads as the name, two spaces, then the expiry in brackets: AdName
                    // "Bike" with ExpiryDate "X" shows "Bike  (X)".
                    Names.Add(Ad.AdName + "  (" + Ad.ExpiryDate + ")");
                }
                lvAds.Adapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, Names);
                // The handler is attached only after the adapter is set, so taps arrive only once
                // lstAds holds the rows.
                lvAds.ItemClick += lvAds_ItemClick;
            }
            catch (Exception ex) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
        }
        private void lvAds_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                DT_Ads Ad = lstAds[e.Position];
                Intent intent;
                // Any value other than "1", including a missing extra (null), goes to AdsRenew.
                if (DMLType == "1")
                {
                    intent = new Intent(this, typeof(EditAd));
                    intent.PutExtra("CategoryID", Ad.CategoryID);
                    intent.PutExtra("CategoryName", Ad.CategoryName);
                    intent.PutExtra("SubCategoryID", Ad.SubCategoryID);
                    intent.PutExtra("SubCategoryName", Ad.SubCategoryName);
                    intent.PutExtra("AdName", Ad.AdName);
                    intent.PutExtra("AdDesc", Ad.AdDesc);
                }
                else
                {
                    intent = new Intent(this, typeof(AdsRenew));
                }
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                intent.PutExtra("AdID", Ad.AdID);
                StartActivity(intent);
                // Finish drops this screen, so Back from the next screen does not return here.
                Finish();
            }
            catch (Exception ex) { }
        }
        private void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
