/*
 * Runs a password-reset screen: it loads a country list from a web service, lets the user pick a
 * country code and enter a mobile number or email, then sends a reset request. The countries
 * request's completion handler fills both the spinner and the lstCountry field, and later handlers
 * rely on that order. Spinner position 0 is a prompt entry, so spinner position N maps to
 * lstCountry[N - 1]. The reset result code picks which alert is shown, and only the success alerts
 * close the screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Telephony;
using Welnetec.Droid.DT;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ResetPassword", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ResetPassword : Activity
    {
        /// <summary>
        /// Language id read from the launching intent; it is passed to both web service calls.
        /// </summary>
        string LngID;
        /// <summary>
        /// Country records in the same order as the spinner entries after the prompt, so it is
        /// indexed with spinner position minus one.
        /// </summary>
        List<DT_Countries> lstCountry = new List<DT_Countries>();
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                SetContentView(Resource.Layout.ResetPassword);
                // Plays the slide-in animation as this screen opens.
                OverridePendingTransition(Resource.Animation.new_slide_in_left, Resource.Animation.new_slide_out_left);

                Typeface fntedittext = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.NormalFonttff));
                Typeface fnttext = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.BoldFonttff));
                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                TextView tvwHeader = FindViewById<TextView>(Resource.Id.tvwResetPassword);
                EditText etxCountryCode = FindViewById<EditText>(Resource.Id.etxCountryCode);
                Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
                EditText etxMobileOrEmail = FindViewById<EditText>(Resource.Id.etxMobileOrEmail);
                Button btnResetPass = FindViewById<Button>(Resource.Id.btnResetPass);
                tvwHeader.SetTypeface(fnttext, TypefaceStyle.Normal);
                etxCountryCode.SetTypeface(fntedittext, TypefaceStyle.Normal);
                etxMobileOrEmail.SetTypeface(fntedittext, TypefaceStyle.Normal);
                btnResetPass.SetTypeface(fnttext, TypefaceStyle.Normal);
                imbToolBarBack.Click += ImbToolBarBack_Click;
                btnResetPass.Click += btnResetPass_Click;

                // Starts the countries request; ws_GetCountriesCompleted later fills the spinner
                // and preselects a country.
                WSDB ws = new WSDB();
                ws.GetCountriesAsync(Resources.GetString(Resource.String.WSUrl), Resources.GetString(Resource.String.WSMethodGetCountries), LngID);
                ws.GetCountriesCompleted += ws_GetCountriesCompleted;

                // The country code box opens the spinner's dropdown when tapped, so the code is
                // chosen from the list rather than typed.
                etxCountryCode.Click += etxCountryCode_Click;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Finds the spinner again and opens its dropdown, as if the user had tapped it.
        /// </summary>
        private void etxCountryCode_Click(object sender, EventArgs e)
        {
            Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
            sCountryCode.PerformClick();
        }
        /// <summary>
        /// Preselects the spinner entry whose ISO code matches the network country, or falls back
        /// to the "jo" entry; it is called only after the adapter is set. Comparisons use ToLower
        /// on both sides, so "JO" matches "jo".
        /// </summary>
        private void SetUserCountryInfo()
        {
            try
            {
                TelephonyManager telephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
                // Idx is raised before each comparison, so the first country maps to position 1,
                // past the prompt; for example, a match at lstCountry[4] selects position 5.
                int Idx = 0;
                foreach (DT_Countries l in lstCountry)
                {
                    Idx += 1;
                    if (l.CountryISO.ToLower() == telephonyManager.NetworkCountryIso.ToLower())
                    {
                        sCountryCode.SetSelection(Idx);
                        break;
                    }
                }

                // Position 0 still being selected means no network match was found, so the
                // fallback search runs.
                if (sCountryCode.SelectedItemPosition == 0)
                {
                    Idx = 0;
                    foreach (DT_Countries l in lstCountry)
                    {
                        Idx += 1;
                        if (l.CountryISO.ToLower() == "jo")
                        {
                            sCountryCode.SetSelection(Idx);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Builds the spinner entries as the prompt followed by "Name  (Code)" strings. Each
        /// country is also copied into lstCountry, so the two lists stay aligned with an offset of
        /// one. Any exception shows the generic error toast.
        /// </summary>
        private void ws_GetCountriesCompleted(object sender, GetCountriesCompletedEventArgs e)
        {
            try
            {
                Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
                // Attached before the adapter is set, so selections made by SetUserCountryInfo
                // also fill in the country code box.
                sCountryCode.ItemSelected += sCountryCode_ItemSelected;

                List<string> lstCountries = new List<string>();
                // The prompt occupies position 0, which the other handlers treat as "no country
                // chosen".
                lstCountries.Add(Resources.GetString(Resource.String.SelectCountryCode));
                foreach (DT.DT_Countries c in e.Result)
                {
                    lstCountries.Add(c.Name + "  (" + c.CountryCode + ")");
                    DT_Countries newCountry = new DT_Countries();
                    newCountry.CountryID = c.CountryID;
                    newCountry.Name = c.Name;
                    newCountry.CountryCode = c.CountryCode;
                    newCountry.CountryISO = c.CountryISO;
                    lstCountry.Add(newCountry);
                }

                ArrayAdapter<string> adpCountry = new ArrayAdapter<string>(this, Resource.Drawable.SpinnerText, lstCountries);
                adpCountry.SetDropDownViewResource(Resource.Drawable.SpinnerTextDropDown);
                sCountryCode.Adapter = adpCountry;

                // Runs only after the adapter is in place, because it selects spinner positions by
                // index.
                SetUserCountryInfo();
            }
            catch (Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Copies the chosen country's dialing code into the code box and moves focus to the
        /// mobile/email field.
        /// </summary>
        private void sCountryCode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
                EditText etxCountryCode = FindViewById<EditText>(Resource.Id.etxCountryCode);
                EditText etxMobileOrEmail = FindViewById<EditText>(Resource.Id.etxMobileOrEmail);
                // Position 0 is the prompt and has no record in lstCountry, so it is skipped.
                if (e.Position != 0)
                {
                    DT_Countries c = lstCountry[e.Position - 1];
                    etxCountryCode.Text = c.CountryCode;
                    etxMobileOrEmail.RequestFocus();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Validates in order, country first and then the mobile/email text, and reports only the
        /// first failure as a toast. Valid input starts the reset request with the selected
        /// country's ISO code.
        /// </summary>
        private void btnResetPass_Click(object sender, EventArgs e)
        {
            try
            {
                Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
                EditText etxMobileOrEmail = FindViewById<EditText>(Resource.Id.etxMobileOrEmail);
                string ErrorMessage = "";
                bool Valid = false;

                if (sCountryCode.SelectedItemPosition == 0)
                {
                    // Opens the dropdown so the user can pick a country straight away.
                    sCountryCode.PerformClick();
                    ErrorMessage = Resources.GetString(Resource.String.ErrorMesgSelectCountryCode);
                }
                else if (etxMobileOrEmail.Text.Trim().Length == 0)
                {
                    etxMobileOrEmail.RequestFocus();
                    ErrorMessage = Resources.GetString(Resource.String.ErrorMesgEnterMobileOrEmail);
                }
                else
                {
                    Valid = true;
                }

                if (Valid)
                {
                    WSDB ws = new WSDB();
                    ws.ResetPasswordCompleted += ws_ResetPasswordCompleted;
                    // The same offset of one maps the spinner position to the country record.
                    DT_Countries c = lstCountry[sCountryCode.SelectedItemPosition - 1];
                    string MobileOrEmail = etxMobileOrEmail.Text.Trim();
                    // Input the validator reports as numeric gets a leading zero unless it already
                    // has one; for example, "791234567" becomes "0791234567" and "0791234567"
                    // stays the same. Email text is sent trimmed but otherwise unchanged. The
                    // earlier empty check ensures Substring has a character to read.
                    if (DT_Validator.IsNumber(MobileOrEmail) == true && MobileOrEmail.Substring(0, 1) != "0")
                        MobileOrEmail = "0" + MobileOrEmail;
                    ws.ResetPasswordAsync(Resources.GetString(Resource.String.WSUrl), Resources.GetString(Resource.String.WSMethodGetCountries), LngID, c.CountryISO, MobileOrEmail);
                }
                else
                {
                    Toast.MakeText(this, ErrorMessage, ToastLength.Short).Show();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Maps the service result to an alert: 1 means the reset went to the mobile number, 2
        /// means it went to the email, and any other value, including 0 or negatives, shows the
        /// wrong mobile/email alert.
        /// </summary>
        private void ws_ResetPasswordCompleted(object sender, ResetPasswordCompletedEventArgs e)
        {
            try
            {
                if (e.Result == 1)
                {
                    AlertDialog("SuccessResetToMobile");
                }
                else if (e.Result == 2)
                {
                    AlertDialog("SuccessResetToEmail");
                }
                else
                {
                    AlertDialog("WrongEmailMobileNo");
                }
            }
            catch (Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Short).Show();
            }
        }
        private void ImbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
        /// <summary>
        /// Shows a shared alert layout with bold fonts, setting the message and the single visible
        /// button by AlertType. An unrecognised AlertType still shows the dialog, but with no
        /// message text set and no button handler attached.
        /// </summary>
        public void AlertDialog(string AlertType)
        {
            try
            {
                var viewAlert = LayoutInflater.Inflate(Resource.Layout.AlertLayout, null);
                // Create() returns the dialog itself, so "builder" is the dialog that Dismiss
                // closes in the button handlers.
                var builder = new Android.App.AlertDialog.Builder(this, Resource.Style.NoDimAlert).Create();
                builder.SetView(viewAlert);
                // Taps outside the dialog do not close it, so the user has to press its button.
                builder.SetCanceledOnTouchOutside(false);

                TextView tvwAlertTitle = viewAlert.FindViewById<TextView>(Resource.Id.tvwAlertTitle);
                TextView tvwAlertMessage = viewAlert.FindViewById<TextView>(Resource.Id.tvwAlertMessage);
                // All three buttons get the font, but only btnAddNew is made visible and given a
                // handler below.
                Button btnAddCancel = viewAlert.FindViewById<Button>(Resource.Id.btnAddCancel);
                Button btnFav = viewAlert.FindViewById<Button>(Resource.Id.btnFav);
                Button btnAddNew = viewAlert.FindViewById<Button>(Resource.Id.btnAddNew);

                Typeface fnttext = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.BoldFonttff));

                tvwAlertTitle.SetTypeface(fnttext, TypefaceStyle.Normal);
                tvwAlertMessage.SetTypeface(fnttext, TypefaceStyle.Normal);
                btnAddCancel.SetTypeface(fnttext, TypefaceStyle.Normal);
                btnFav.SetTypeface(fnttext, TypefaceStyle.Normal);
                btnAddNew.SetTypeface(fnttext, TypefaceStyle.Normal);

                if (AlertType == "SuccessResetToMobile")
                {
                    tvwAlertMessage.Text = Resources.GetString(Resource.String.AlertMesgSuccessResetMobile);
                    btnAddNew.Visibility = ViewStates.Visible;
                    btnAddNew.Text = Resources.GetString(Resource.String.AlertButtonOkay);
                    // Okay closes the dialog and finishes the activity, returning to the previous
                    // screen.
                    btnAddNew.Click += (s, arg) =>
                    {
                        builder.Dismiss();
                        Finish();
                    };
                }
                else if (AlertType == "SuccessResetToEmail")
                {
                    tvwAlertMessage.Text = Resources.GetString(Resource.String.AlertMesgSuccessResetEmail);
                    btnAddNew.Visibility = ViewStates.Visible;
                    btnAddNew.Text = Resources.GetString(Resource.String.AlertButtonOkay);
                    btnAddNew.Click += (s, arg) =>
                    {
                        builder.Dismiss();
                        Finish();
                    };
                }
                else if (AlertType == "WrongEmailMobileNo")
                {
                    tvwAlertMessage.Text = Resources.GetString(Resource.String.AlertMesgWrongEmailMobile);
                    btnAddNew.Visibility = ViewStates.Visible;
                    btnAddNew.Text = Resources.GetString(Resource.String.AlertButtonTryAgain);
                    // Try Again only closes the dialog, so the entered values stay on screen for
                    // another attempt.
                    btnAddNew.Click += (s, arg) =>
                    {
                        builder.Dismiss();
                    };
                }
                builder.Show();
            }
            catch (Exception)
            {
            }
        }
    }
}
