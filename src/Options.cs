/*
 * Settings menu for a logged-in user. OnCreate takes the language and profile IDs from the intent,
 * applies one custom font to the toolbar, the section labels and every button, and attaches a
 * click handler to each button. Most handlers start another activity and forward LngID and
 * ProfileID as extras, so both values reach every screen opened from here. Log-out goes through
 * AlertDialog, which asks for confirmation and, on yes, clears the saved credentials and returns
 * to Welcome.
 */
using System;
using System.Data;
using System.Web.Services;
using System.IO;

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
using Xamarin.Essentials;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Options : Activity
    {
        /// <summary>
        /// Both values are set only in OnCreate from the launching intent. If the starter omitted
        /// an extra, the field is null and every screen started from here receives null for it too.
        /// </summary>
        String LngID;
        String ProfileID;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");
                SetContentView(Resource.Layout.Options);
                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                TextView lblToolBarTitle = FindViewById<TextView>(Resource.Id.lblToolBarTitle);
                Button btnNotifications = FindViewById<Button>(Resource.Id.btnNotifications);
                Button btnMyFavoritesAds = FindViewById<Button>(Resource.Id.btnMyFavoritesAds);
                TextView lblAdMangement = FindViewById<TextView>(Resource.Id.lblAdMangement);
                Button btnInsertAnAd = FindViewById<Button>(Resource.Id.btnInsertAnAd);
                Button btnUpdateAnAd = FindViewById<Button>(Resource.Id.btnUpdateAnAd);
                Button btnRenewSubscribe = FindViewById<Button>(Resource.Id.btnRenewSubscribe);
                TextView lblMyAccount = FindViewById<TextView>(Resource.Id.lblMyAccount);
                Button btnEditProfile = FindViewById<Button>(Resource.Id.btnEditProfile);
                Button btnProfilePhoto = FindViewById<Button>(Resource.Id.btnProfilePhoto);
                Button btnChangeMobileNumber = FindViewById<Button>(Resource.Id.btnChangeMobileNumber);
                Button btnChangePassword = FindViewById<Button>(Resource.Id.btnChangePassword);
                Button btnLanguage = FindViewById<Button>(Resource.Id.btnLanguage);
                Button btnContactUs = FindViewById<Button>(Resource.Id.btnContactUs);
                Button btnLogOut = FindViewById<Button>(Resource.Id.btnLogOut);
                
                // A single Typeface is created from the FontName asset and shared by all the menu
                // controls below, so changing that resource changes the whole menu.
                Typeface androidFont = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontName));
                lblToolBarTitle.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnNotifications.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnMyFavoritesAds.SetTypeface(androidFont, TypefaceStyle.Normal);
                lblAdMangement.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnInsertAnAd.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnUpdateAnAd.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnRenewSubscribe.SetTypeface(androidFont, TypefaceStyle.Normal);
                lblMyAccount.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnEditProfile.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnProfilePhoto.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnChangeMobileNumber.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnChangePassword.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnLanguage.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnContactUs.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnLogOut.SetTypeface(androidFont, TypefaceStyle.Normal);

                // Handlers are attached only after every lookup and font call has succeeded. An
                // exception earlier on reaches the empty catch and leaves every button without a
                // handler.
                imbToolBarBack.Click += imbToolBarBack_Click;
                btnNotifications.Click += btnNotifications_Click;
                btnMyFavoritesAds.Click += btnMyFavoritesAds_Click;
                btnInsertAnAd.Click += btnInsertAnAd_Click;
                btnUpdateAnAd.Click += btnUpdateAnAd_Click;
                btnRenewSubscribe.Click += btnRenewSubscribe_Click;
                btnEditProfile.Click += btnEditProfile_Click;
                btnProfilePhoto.Click += btnProfilePhoto_Click;
                btnChangeMobileNumber.Click += btnChangeMobileNumber_Click;
                btnChangePassword.Click += btnChangePassword_Click;
                btnLanguage.Click += btnLanguage_Click;
                btnContactUs.Click += btnContactUs_Click;
                btnLogOut.Click += btnLogOut_Click;
            }
            catch (Exception Ex)
            {
            }
        }
        void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
        void btnNotifications_Click(object sender, EventArgs e)
        {
        }
        void btnMyFavoritesAds_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(Favorite));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        /// <summary>
        /// The centred reminder toast is shown first and then Category is started. The toast is not
        /// tied to this activity, so it stays visible while Category opens.
        /// </summary>
        void btnInsertAnAd_Click(object sender, EventArgs e)
        {
            try
            {
                Toast toast = Toast.MakeText(this, Resource.String.PleaseSelectAdDetails, ToastLength.Long);
                // CenterVertical with zero offsets puts the toast in the vertical middle of the
                // screen instead of its default position.
                toast.SetGravity(GravityFlags.CenterVertical, 0, 0);
                toast.Show();
                var intent = new Intent(this, typeof(Category));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        /// <summary>
        /// Update and renew open the same ProfileAds screen. They differ only in the DMLType extra,
        /// which is "1" here and "2" for the renew button.
        /// </summary>
        void btnUpdateAnAd_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(ProfileAds));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                intent.PutExtra("DMLType", "1");
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnRenewSubscribe_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(ProfileAds));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                intent.PutExtra("DMLType", "2");
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnEditProfile_Click(object sender, EventArgs e)
        {
            try
            {
                // The edit-profile, photo, mobile-number, password, language and contact handlers
                // all follow one pattern: start a single screen and pass LngID and ProfileID.
                var intent = new Intent(this, typeof(EditProfile));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnProfilePhoto_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(ProfilePhoto));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnChangeMobileNumber_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(ChangeMobileNumber));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnChangePassword_Click(object sender, EventArgs e)
        {
            try
            {
                var intent = new Intent(this, typeof(ChangePassword));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnLanguage_Click(object sender, EventArgs e)
        {
            try
            {
                // Language receives the current LngID. This activity's own LngID does not change
                // afterwards, because the field is assigned only in OnCreate.
                var intent = new Intent(this, typeof(Language));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnContactUs_Click(object sender, EventArgs e)
        {
            try
            {
                // ContactUs uses the LngID extra to choose the text direction of the page it
                // loads.
                var intent = new Intent(this, typeof(ContactUs));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                StartActivity(intent);
            }
            catch (Exception Ex)
            {
            }
        }
        void btnLogOut_Click(object sender, EventArgs e)
        {
            // Tapping log-out changes nothing yet. It only opens the confirmation dialog, and the
            // data is cleared in that dialog's Yes handler.
            AlertDialog("ConfirmLogOut");
        }
        /// <summary>
        /// Builds a custom dialog from the AlertDialog layout with DialogTheme. AlertType selects
        /// the message and buttons, and only "ConfirmLogOut" is handled, so any other value shows
        /// the layout with its default text and visibility.
        /// </summary>
        public void AlertDialog(String AlertType)
        {
            try
            {
                View view = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);
                // Create runs immediately, so the view and options are set on the resulting dialog
                // rather than on a builder. The button delegates capture this dialog in order to
                // dismiss it.
                Android.App.AlertDialog builder = new Android.App.AlertDialog.Builder(this, Resource.Style.DialogTheme).Create();
                builder.SetView(view);
                // Touches outside the dialog do not close it, so a button must be chosen. The Back
                // key is not disabled here.
                builder.SetCanceledOnTouchOutside(false);

                TextView lblMore = view.FindViewById<TextView>(Resource.Id.lblMore);
                TextView lblMessage = view.FindViewById<TextView>(Resource.Id.lblMessage);
                Button btnTop = view.FindViewById<Button>(Resource.Id.btnTop);
                // btnCenter gets the font but the log-out case never changes it, so its text and
                // visibility stay as the layout defines them.
                Button btnCenter = view.FindViewById<Button>(Resource.Id.btnCenter);
                Button btnBottom = view.FindViewById<Button>(Resource.Id.btnBottom);

                Typeface androidFont = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontName));
                lblMore.SetTypeface(androidFont, TypefaceStyle.Normal);
                lblMessage.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnTop.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnCenter.SetTypeface(androidFont, TypefaceStyle.Normal);
                btnBottom.SetTypeface(androidFont, TypefaceStyle.Normal);

                if (AlertType == "ConfirmLogOut")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.MsgConfirmLogOut);
                    btnTop.Visibility = ViewStates.Visible;
                    btnTop.Text = Resources.GetString(Resource.String.BtnNo);
                    // No only dismisses the dialog and leaves all stored data untouched.
                    btnTop.Click += delegate
                    {
                        builder.Dismiss();
                    };
                    btnBottom.Visibility = ViewStates.Visible;
                    btnBottom.Text = Resources.GetString(Resource.String.BtnYes);
                    btnBottom.Click += delegate
                    {
                        // Log-out blanks the stored credentials with empty strings and removes the
                        // password from the secure storage, but leaves the saved LngID, so the
                        // Welcome screen and next launch keep the chosen language.
                        var editor = Android.App.Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private).Edit();
                        // The keys are overwritten with empty strings rather than removed, so
                        // later reads return "" instead of null.
                        editor.PutString("Welnetec:UserName", "");
                        editor.PutString("Welnetec:Password", "");
                        editor.PutString("Welnetec:CountryISO", "");
                        SecureStorage.Remove("Welnetec:Password");
                        // Commit writes synchronously before Welcome is started, so MainActivity
                        // reads the blanked values on the next launch.
                        editor.Commit();
                        var intent = new Intent(this, typeof(Welcome));
                        // The current LngID is forwarded so Welcome opens in the same language.
                        intent.PutExtra("LngID", LngID);
                        intent.PutExtra("ProfileID", ProfileID);
                        StartActivity(intent);
                        // Options and the logged-in screens beneath it in the back stack are all
                        // finished, so back on Welcome cannot reach them.
                        FinishAffinity();
                    };
                }
                // Show is reached for every AlertType, after the chosen case has set up its
                // buttons.
                builder.Show();
            }
            catch (Exception Ex)
            {
            }
        }
    }
}
