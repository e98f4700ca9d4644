/*
 * Drives a self-registration screen. OnCreate fills the day, month and year spinners itself and
 * starts an asynchronous country lookup. That lookup's completion handler fills the country,
 * nationality and dialling-code spinners, caches the countries in lstCountry and preselects the
 * entry matching the network country. Register_Click validates the form field by field, sends the
 * data through WSDB.RegisterAsync and parks the login on the activity's own Intent.
 * RegisterCompleted reads those extras back, saves them and opens the search screen on success, or
 * reports a duplicate through AlertDialog; the back key and the toolbar back button both lead to
 * the same cancel dialog.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Welnetec.Droid.DT;

using Plugin.Geolocator;
using Android.Telephony;
using Xamarin.Essentials;


namespace Welnetec.Droid
{
    /// <summary>
    /// Portrait only and without an action bar; the layout supplies its own toolbar, whose back
    /// button is wired in OnCreate.
    /// </summary>
    [Activity(Label = "@string/Register", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class Register : Activity
    {

        /// <summary>
        /// Language identifier taken from the launching Intent and forwarded to the country lookup,
        /// to registration and to every screen this activity starts.
        /// </summary>
        string LngID;
        /// <summary>
        /// Stays false until the first non-prompt selection on the dialling-code spinner, so that
        /// selection only fills the code box and later ones also move focus to the mobile field.
        /// </summary>
        bool IsLoaded;
        /// <summary>
        /// Countries in web-service order; entry i matches position i + 1 in the country,
        /// nationality and dialling-code spinners, because each of those lists starts with one
        /// prompt item. Every lookup from a spinner position subtracts 1 for that reason.
        /// </summary>
        List<DT_Countries> lstCountry = new List<DT_Countries>();
        /// <summary>
        /// Applies fonts and handlers, starts the country request and builds the birth-date
        /// spinners; the three country spinners stay empty until ws_GetCountriesCompleted runs.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // Null when the caller put no LngID extra; the value is passed on unchanged.
                LngID = Intent.GetStringExtra("LngID");
                SetContentView(Resource.Layout.Register);
                this.OverridePendingTransition(Resource.Animation.Slide_in_right, Resource.Animation.Slide_out_left);

                // Font asset paths come from string resources; each Typeface is created once here
                // and shared by the views below.
                Typeface fSemiBold = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontSemiBold));
                Typeface fBold = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontBold));

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                TextView lblToolBarTitle = FindViewById<TextView>(Resource.Id.lblToolBarTitle);
                EditText txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
                EditText txtLastName = FindViewById<EditText>(Resource.Id.txtLastName);
                EditText txtMail = FindViewById<EditText>(Resource.Id.txtMail);
                EditText txtCountryCode = FindViewById<EditText>(Resource.Id.txtCountryCode);
                EditText txtMobile = FindViewById<EditText>(Resource.Id.txtMobile);
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                TextView lblGender = FindViewById<TextView>(Resource.Id.lblGender);
                Spinner spYearOfBirth = FindViewById<Spinner>(Resource.Id.spYearOfBirth);
                Spinner spMonthOfBirth = FindViewById<Spinner>(Resource.Id.spMonthOfBirth);
                Spinner spDayOfBirth = FindViewById<Spinner>(Resource.Id.spDayOfBirth);
                RadioButton rbtMale = FindViewById<RadioButton>(Resource.Id.rbtMale);
                RadioButton rbtFemale = FindViewById<RadioButton>(Resource.Id.rbtFemale);
                EditText txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);
                Button btnRegister = FindViewById<Button>(Resource.Id.btnRegister);
                TextView lblAlerady = FindViewById<TextView>(Resource.Id.lblAlerady);
                Button btnTermsAndConditions = FindViewById<Button>(Resource.Id.btnTermsAndConditions);

                lblToolBarTitle.SetTypeface(fBold, TypefaceStyle.Normal);
                txtFirstName.SetTypeface(fBold, TypefaceStyle.Normal);
                txtLastName.SetTypeface(fBold, TypefaceStyle.Normal);
                txtMail.SetTypeface(fSemiBold, TypefaceStyle.Normal);
                txtCountryCode.SetTypeface(fSemiBold, TypefaceStyle.Normal);
                txtMobile.SetTypeface(fSemiBold, TypefaceStyle.Normal);
                lblGender.SetTypeface(fBold, TypefaceStyle.Normal);
                rbtMale.SetTypeface(fBold, TypefaceStyle.Normal);
                rbtFemale.SetTypeface(fBold, TypefaceStyle.Normal);
                txtPassword.SetTypeface(fSemiBold, TypefaceStyle.Normal);
                btnRegister.SetTypeface(fBold, TypefaceStyle.Normal);
                lblAlerady.SetTypeface(fBold, TypefaceStyle.Normal);
                btnTermsAndConditions.SetTypeface(fBold, TypefaceStyle.Normal);

                imbToolBarBack.Click += imbToolBarBack_Click;
                btnRegister.Click += Register_Click;
                // Opens the terms screen on top of this one without finishing it, passing the
                // language along.
                btnTermsAndConditions.Click += delegate {

                    Intent it = new Intent(this, typeof(TermsAndConditions));
                    it.PutExtra("LngID", LngID);
                    this.StartActivity(it);

                };

               

                WSDB ws = new WSDB();

                // Uses the service credentials from string resources; the list arrives later in
                // ws_GetCountriesCompleted.
                ws.GetCountriesAsync(Resources.GetString(Resource.String.WSUserName), Resources.GetString(Resource.String.WSPassword), LngID);
                ws.GetCountriesCompleted += ws_GetCountriesCompleted;

                // Position 0 holds the prompt, so day n sits at position n; Register_Click relies
                // on that when comparing the position with DaysInMonth.
                List<string> lstDay = new List<string>();
                lstDay.Add(Resources.GetString(Resource.String.Day));
                for (int i = 1; i <= 31; i++)
                {
                    lstDay.Add(i.ToString());
                }


                ArrayAdapter adapterDayOfBirth = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, lstDay);
                adapterDayOfBirth.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spDayOfBirth.Adapter = adapterDayOfBirth;

                // Register_Click treats the selected position as the month number and position 0
                // as unselected, so this array needs a prompt first and then the months in
                // calendar order.
                ArrayAdapter adapterMonth = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, Resources.GetStringArray(Resource.Array.Months));
                adapterMonth.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spMonthOfBirth.Adapter = adapterMonth;

                List<string> lstYearOfBirth = new List<string>();
                lstYearOfBirth.Add(Resources.GetString(Resource.String.Year));

                // With current year Y the list runs Y-20, Y-21 and so on down to Y-70: 51 years,
                // newest first, at positions 1 to 51 after the prompt.
                int yearOfBirthEnd = DateTime.Now.Year;

                for (int j = yearOfBirthEnd - 20; j >= yearOfBirthEnd - 70; j--)
                {
                    lstYearOfBirth.Add(j.ToString());
                }



                ArrayAdapter adapterYearOfBirth = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, lstYearOfBirth);
                adapterYearOfBirth.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spYearOfBirth.Adapter = adapterYearOfBirth;
                
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Preselects the country and dialling-code spinners from the phone's network country,
        /// matching CountryISO case-insensitively; the first match wins, and nothing changes when
        /// no entry matches.
        /// </summary>
        private void SetUserCountryInfo() {
            try
            {


                TelephonyManager tm = (TelephonyManager)this.GetSystemService(Context.TelephonyService);


                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);

                int intIndex = 0;
                foreach (DT_Countries con in lstCountry)
                {
                    // Incremented before the test, so the count equals the spinner position of the
                    // current entry: the first country (list index 0) gives position 1, just past
                    // the prompt.
                    intIndex++;


                    if (con.CountryISO.ToLower() == tm.NetworkCountryIso.ToLower())
                    {

                        spCountry.SetSelection(intIndex);
                        spCountryCode.SetSelection(intIndex);
                        break;
                    }

                }
                
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// Fills the three country spinners from e.Result, copies each entry into lstCountry and
        /// then preselects the user's country; any exception here, including one from reading the
        /// result, shows the generic error toast.
        /// </summary>
        void ws_GetCountriesCompleted(object sender, GetCountriesCompletedEventArgs e)
        {
            try
            {



                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                

                // Attached before the adapters are set, so selections made by SetUserCountryInfo
                // also reach the handler and fill txtCountryCode.
                spCountryCode.ItemSelected += sCountryCode_ItemSelected;

                List<string> lstCountryName = new List<string>();
                List<string> lstNationalityName = new List<string>();
                List<string> lstCountryCode = new List<string>();
                // Each list gets one prompt at position 0, which keeps positions aligned with
                // lstCountry index + 1 and lets validation treat 0 as nothing chosen.
                lstCountryName.Add(Resources.GetString(Resource.String.lblSelectCountry));
                lstNationalityName.Add(Resources.GetString(Resource.String.lblSelectNationality));
                lstCountryCode.Add(Resources.GetString(Resource.String.lblSelectCountry));
                

                foreach (DT_Countries con in e.Result)
                {
                    lstCountryName.Add(con.Name);
                    lstNationalityName.Add(con.NationalityName);
                    // Example: a country named A with code 12 shows as "A  (12)", with two spaces
                    // before the parenthesis.
                    lstCountryCode.Add(con.Name + "  (" + con.CountryCode + ")");

                    // The ISO code kept here is what SetUserCountryInfo matches, and the CountryID
                    // is what RegisterAsync sends.
                    DT_Countries cou = new DT_Countries();
                    cou.CountryID = con.CountryID;
                    cou.Name = con.Name;
                    cou.NationalityName = con.NationalityName;
                    cou.CountryCode = con.CountryCode;
                    cou.CountryISO = con.CountryISO;
                    this.lstCountry.Add(cou);
                }

                

                ArrayAdapter adapterCountry = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, lstCountryName);
                adapterCountry.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spCountry.Adapter = adapterCountry;

                ArrayAdapter adapterNationality = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, lstNationalityName);
                adapterNationality.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spNationality.Adapter = adapterNationality;

                ArrayAdapter adapterCountryCode = new ArrayAdapter<string>(this, Resource.Layout.custom_spinner_row_item, lstCountryCode);
                adapterCountryCode.SetDropDownViewResource(Resource.Layout.custom_spinner_row_item_list);
                spCountryCode.Adapter = adapterCountryCode;

                // Runs only after all adapters are set, since SetSelection needs positions that
                // exist in the new lists.
                SetUserCountryInfo();
                
            }
            catch (Exception excp) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
        }

        /// <summary>
        /// Copies the chosen country's dialling code into txtCountryCode; the prompt at position 0
        /// is ignored.
        /// </summary>
        void sCountryCode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {

               
                Spinner spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                EditText txtMobile = FindViewById<EditText>(Resource.Id.txtMobile);

                if (e.Position != 0)
                {


                    // Position 3 maps to lstCountry[2], the third country.
                    DT_Countries con = lstCountry[e.Position - 1];


                    FindViewById<EditText>(Resource.Id.txtCountryCode).Text = con.CountryCode;

                    // Skips the focus move on the first real selection, which SetUserCountryInfo
                    // can make while loading, so focus only jumps on later selections.
                    if (IsLoaded)
                    {
                        txtMobile.RequestFocus();
                    }

                    IsLoaded = true;


                }

            }
            catch (Exception excp) { }
        }
        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, which focuses or
        /// opens that field and sets a message. Only when every check passes does it map spinner
        /// positions to country IDs and send the registration.
        /// </summary>
        void Register_Click(object sender, EventArgs e)
        {
            try
            {
                EditText txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
                EditText txtLastName = FindViewById<EditText>(Resource.Id.txtLastName);
                EditText txtMail = FindViewById<EditText>(Resource.Id.txtMail);
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                EditText txtCountryCode = FindViewById<EditText>(Resource.Id.txtCountryCode);
                EditText txtMobile = FindViewById<EditText>(Resource.Id.txtMobile);
                Spinner spYearOfBirth = FindViewById<Spinner>(Resource.Id.spYearOfBirth);
                Spinner spMonthOfBirth = FindViewById<Spinner>(Resource.Id.spMonthOfBirth);
                Spinner spDayOfBirth = FindViewById<Spinner>(Resource.Id.spDayOfBirth);
                RadioGroup rgpGender = FindViewById<RadioGroup>(Resource.Id.rgpGender);
                // Looks up the checked radio button by id; with nothing checked the id is -1, and
                // the button is only read after the -1 check below has passed.
                RadioButton rbtGender = FindViewById<RadioButton>(rgpGender.CheckedRadioButtonId);
                EditText txtPassword = FindViewById<EditText>(Resource.Id.txtPassword);

                // Stays empty when the password check fails, because that case shows a dialog
                // instead, so the toast at the end is skipped.
                string strError = "";
                bool blnContinue = false;


                // Later steps assume the earlier checks passed: the country lookups after the
                // chain need non-zero positions, and the date test needs a real year before it
                // converts it.
                if (txtFirstName.Text.Trim().Length == 0)
                {
                    txtFirstName.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblEnterFirstName);
                }
                else if (txtLastName.Text.Trim().Length == 0)
                {
                    txtLastName.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblEnterLastName);
                }

                else if (txtMail.Text.Length == 0)
                {
                    txtMail.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblEnterEmail);
                }
            
               
               
                else if (spCountry.SelectedItemPosition == 0)
                {
                    spCountry.PerformClick();
                    strError = Resources.GetString(Resource.String.lblEnterCountry);
                }
                else if (spCountryCode.SelectedItemPosition == 0)
                {
                    spCountryCode.PerformClick();
                    strError = Resources.GetString(Resource.String.lblEnterCountryCode);
                }
                else if (spNationality.SelectedItemPosition == 0)
                {
                    spNationality.PerformClick();

                    strError = Resources.GetString(Resource.String.lblEnterNationality);
                }
                else if (txtMobile.Text.Trim().Length == 0)
                {
                    txtMobile.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblEnterMobile);

                }


                else if (!DT_Validator.IsNumber(txtMobile.Text.Trim()) || txtMobile.Text.Trim().Length < 9)
                {
                    txtMobile.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblInvalidMobileFormat);

                }
                else if (spYearOfBirth.SelectedItemPosition == 0 || spMonthOfBirth.SelectedItemPosition == 0 || spDayOfBirth.SelectedItemPosition == 0
                         || spDayOfBirth.SelectedItemPosition > DateTime.DaysInMonth(Convert.ToInt32(spYearOfBirth.SelectedItem), spMonthOfBirth.SelectedItemPosition))
                {

                    // Opens the first unselected part of the date. If all three are chosen but the
                    // day is too large for the month, no spinner opens and only the message shows.
                    // The combined condition tests year position 0 first, so Convert.ToInt32 never
                    // reads the prompt text. Example: month position 2 in a non-leap year gives 28
                    // days, so day position 29 fails.
                    if (spYearOfBirth.SelectedItemPosition == 0)
                    {
                        spYearOfBirth.PerformClick();
                    }
                    else if (spMonthOfBirth.SelectedItemPosition == 0)
                    {
                        spMonthOfBirth.PerformClick();
                    }
                    else if (spDayOfBirth.SelectedItemPosition == 0)
                    {
                        spDayOfBirth.PerformClick();
                    }

                    strError = Resources.GetString(Resource.String.lblInvalidBirthDate);
                }
                else if (rgpGender.CheckedRadioButtonId == -1)
                {

                    rgpGender.RequestFocus();
                    strError = Resources.GetString(Resource.String.lblInvalidGender);
                }
                else if (!DT_Validator.IsValidPassword(txtPassword.Text.Trim()))
                {
                    // Shows a dialog rather than a toast and leaves strError empty.
                    txtPassword.RequestFocus();
                    AlertDialog("InvalidPassword");
                }
                else
                {

                    blnContinue = true;
                }




                if (blnContinue)
                {

                    // All positions are non-zero by now, so subtracting 1 gives the matching
                    // lstCountry entry for each spinner.
                    DT_Countries Country = lstCountry[spCountry.SelectedItemPosition - 1];

                    DT_Countries NationalityCountry = lstCountry[spNationality.SelectedItemPosition - 1];


                    DT_Countries CountryCodeCountry = lstCountry[spCountryCode.SelectedItemPosition - 1];

                    // Year text, month number and day text joined with slashes, without zero
                    // padding: year Y, month position 3 and day 7 give "Y/3/7".
                    string strBirthDate = spYearOfBirth.SelectedItem + "/" + spMonthOfBirth.SelectedItemPosition + "/" + spDayOfBirth.SelectedItem;

                    string strGender;


                    // Compares the checked button's text with the lblMale string: a match sends
                    // "1", any other checked button sends "2".
                    if (rbtGender.Text == Resources.GetString(Resource.String.lblMale))
                    {
                        strGender = "1";
                    }
                    else
                    {
                        strGender = "2";
                    }


                    // Adds a leading zero when it is missing, so "123456789" becomes "0123456789"
                    // and "0123456789" stays as it is. This padded form is both sent and stored as
                    // the user name.
                    string strMobile = txtMobile.Text.Trim();
                    if (strMobile.Substring(0, 1) != "0")
                    {
                        strMobile = "0" + strMobile;
                    }
                    // RegisterCompleted stores the login from these extras.
                    Intent.PutExtra("UserName", strMobile);
                    Intent.PutExtra("Password", txtPassword.Text.Trim());
                    // The stored country ISO comes from the network, not from the country the user
                    // picked.
                    Intent.PutExtra("CountryISO", ((TelephonyManager)GetSystemService(Context.TelephonyService)).NetworkCountryIso);


                    WSDB ws = new WSDB();

                    // Each click creates its own WSDB and attaches the completion handler before
                    // the request starts.
                    ws.RegisterCompleted += RegisterCompleted;


                    // The fifth argument is always an empty string. The others are the trimmed
                    // fields, the three country IDs, the birth-date string, the gender code, the
                    // padded mobile and the language.
                    ws.RegisterAsync(Resources.GetString(Resource.String.WSUserName),
                        Resources.GetString(Resource.String.WSPassword),
                        txtFirstName.Text.Trim(),
                        txtLastName.Text.Trim(),
                        "",
                        txtMail.Text,
                        Country.CountryID,
                        NationalityCountry.CountryID,
                        strBirthDate,
                        strGender,
                        CountryCodeCountry.CountryID,
                        strMobile,
                        LngID,
                        txtPassword.Text.Trim());


                }
                else
                {
                    // An empty message means the failing check has already shown a dialog.
                    if (strError.Length != 0)
                    {
                        Toast.MakeText(this, strError, ToastLength.Long).Show();
                    }

                }

            }
            catch (Exception excp) { }
        }

        /// <summary>
        /// ReturnAffected 1 means the account was created, and ReturnValue then carries the new
        /// profile ID. Otherwise ReturnValue -1, -2 or -3 selects the duplicate user-name, e-mail
        /// or mobile dialog, and any other value shows nothing.
        /// </summary>
        void RegisterCompleted(object sender, RegisterCompletedEventArgs e)
        {
            try
            {
                if (e.Result.ReturnAffected == 1)
                {
                    // Reads back the extras Register_Click put on this activity's Intent; the user
                    // name and country ISO go to private preferences.
                    ISharedPreferencesEditor editor = Android.App.Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private).Edit();
                    editor.PutString("Welnetec:UserName", Intent.GetStringExtra("UserName"));
                    // The password is kept out of the preferences file and stored under its own
                    // key in SecureStorage.
                    SecureStorage.SetAsync("Welnetec:Password", Intent.GetStringExtra("Password"));
                    editor.PutString("Welnetec:CountryISO", Intent.GetStringExtra("CountryISO"));
                 
                    editor.Commit();

                   

                    Intent it = new Intent(this, typeof(SearchAdsLevel1));
                    it.PutExtra("LngID", LngID);
                    // The profile ID travels as a string extra, together with the language.
                    it.PutExtra("ProfileID", e.Result.ReturnValue.ToString());
                    this.StartActivity(it);
                    // Finishing removes the registration screen, so going back from the search
                    // screen does not return here.
                    Finish();

                }
                else if (e.Result.ReturnValue == -1)
                {
                    AlertDialog("ExistsUserName");
                }
                else if (e.Result.ReturnValue == -2)
                {
                    AlertDialog("ExistsEmail");
                }
                else if (e.Result.ReturnValue == -3)
                {
                    AlertDialog("ExistsMobileNo");
                }
            }
            catch (Exception excp) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
        }


        /// <summary>
        /// Inflates a fresh dialog view on each call, so the click handlers below are attached once
        /// per dialog; AlertType picks the message and which buttons are shown and labelled. An
        /// unrecognised AlertType shows the dialog without any message set by this method.
        /// </summary>
        public void AlertDialog(string AlertType)
        {
            try
            {
                View Dialogview = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);
                // Create() returns the dialog itself, so the variable named builder is what the
                // button handlers dismiss.
                var builder = new Android.App.AlertDialog.Builder(this, Resource.Style.AlertMessageboxStyle).Create();
               

                builder.SetView(Dialogview);

                // Only the buttons close it; a touch outside the dialog does nothing.
                builder.SetCanceledOnTouchOutside(false);


                TextView lblHeader = Dialogview.FindViewById<TextView>(Resource.Id.lblHeader);
                TextView lblMessage = Dialogview.FindViewById<TextView>(Resource.Id.lblMessage);
                Button btnYes = Dialogview.FindViewById<Button>(Resource.Id.btnYes);
                Button btnNo = Dialogview.FindViewById<Button>(Resource.Id.btnNo);
                Button btnOk = Dialogview.FindViewById<Button>(Resource.Id.btnOk);
              

                Typeface fBold = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.FontBold));


                lblHeader.SetTypeface(fBold, TypefaceStyle.Normal);
                lblMessage.SetTypeface(fBold, TypefaceStyle.Normal);
                btnYes.SetTypeface(fBold, TypefaceStyle.Normal);
                btnNo.SetTypeface(fBold, TypefaceStyle.Normal);
                btnOk.SetTypeface(fBold, TypefaceStyle.Normal);


                
                // Yes leaves registration and opens Welcome; the button labelled No is btnOk, and
                // it only dismisses the dialog.
                if (AlertType == "ConfirmCancel")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.lblConfirmCancelRegister);

                    btnYes.Visibility = Android.Views.ViewStates.Visible;
                    btnYes.Text = Resources.GetString(Resource.String.lblYes);

                    btnOk.Visibility = Android.Views.ViewStates.Visible;
                    btnOk.Text = Resources.GetString(Resource.String.lblNo);

                    btnYes.Click += delegate
                    {

                        Finish();
                        // Welcome receives the language so the user returns there after
                        // cancelling.
                        Intent it = new Intent(this, typeof(Welcome));
                        it.PutExtra("LngID", LngID);
                        this.StartActivity(it);

                    };
                    btnOk.Click += delegate
                    {

                        builder.Dismiss();

                    };

                }
                else if (AlertType == "InvalidPassword")
                {
                    // The password rules themselves sit in DT_Validator.IsValidPassword; this
                    // branch only shows the message with an OK button.
                    lblMessage.Text = Resources.GetString(Resource.String.lblInvalidPassword);

                    btnOk.Visibility = Android.Views.ViewStates.Visible;
                    btnOk.Text = Resources.GetString(Resource.String.lblOk);


                    btnOk.Click += delegate
                    {

                        builder.Dismiss();

                    };

                }
                else if (AlertType == "ExistsUserName")
                {
                    // The three duplicate cases differ only in their message; each has a single
                    // Close button that dismisses the dialog.
                    lblMessage.Text = Resources.GetString(Resource.String.lblExistsUserName);

                    btnOk.Visibility = Android.Views.ViewStates.Visible;
                    btnOk.Text = Resources.GetString(Resource.String.lblClose);


                    btnOk.Click += delegate
                    {

                        builder.Dismiss();

                    };

                }
                else if (AlertType == "ExistsEmail")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.lblExistsEmail);

                    btnOk.Visibility = Android.Views.ViewStates.Visible;
                    btnOk.Text = Resources.GetString(Resource.String.lblClose);


                    btnOk.Click += delegate
                    {

                        builder.Dismiss();

                    };

                }
                else if (AlertType == "ExistsMobileNo")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.lblExistsMobileNo);

                    btnOk.Visibility = Android.Views.ViewStates.Visible;
                    btnOk.Text = Resources.GetString(Resource.String.lblClose);


                    btnOk.Click += delegate
                    {

                        builder.Dismiss();

                    };

                }
                

                // Reached on every path, including an unrecognised AlertType.
                builder.Show();
            }
            catch (Exception excp) {  }
        }

        /// <summary>
        /// Replaces the default back behaviour; base is not called, so the activity closes only if
        /// the user confirms with Yes.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog("ConfirmCancel");
        }
        /// <summary>
        /// Same confirmation as the hardware back key.
        /// </summary>
        void imbToolBarBack_Click(object sender, EventArgs e)
        {
            AlertDialog("ConfirmCancel");
        }
    }
}
