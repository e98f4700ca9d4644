/*
 * Two portrait Android screens that edit account data through the DT.WSDB web service and report
 * each outcome in one shared custom dialog layout. EditAd opens with an ad's values passed in the
 * starting Intent, checks that the name and description are not blank, and sends the update.
 * ChangeMobileNumber chains two service calls, countries first and then the profile, to fill a
 * country spinner and prefill the saved number. It then validates and sends a new number and
 * stores it in shared preferences when the service accepts it. Each class builds its dialogs
 * through its own AlertDialog(string) method, keyed by a fixed set of type names.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Animation;
using Java.IO;
using Android.Webkit;
using Android.Database;
using Android.Locations;

using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Android.Telephony;
using Java.Lang;
using System.Runtime;
using Android.Media;


namespace Welnetec.Droid
{
    /// <summary>
    /// Edits one ad's name and description; category and sub-category are shown on buttons but are
    /// sent back exactly as they arrived in the Intent.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon",
        Theme = "@android:style/Theme.Holo.Light.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditAd : Activity
    {
        /// <summary>
        /// LngID and ProfileID are only passed on to ProfileAds when the screen is left through the
        /// cancel or success dialog.
        /// </summary>
        private string LngID;
        private string ProfileID;
        private string AdID;
        private string CategoryID;
        private string CategoryName;
        /// <summary>
        /// The IDs, not the button captions, are what imbToolBarSave_Click sends, so changing the
        /// button text alone never changes the saved category.
        /// </summary>
        private string SubCategoryID;
        private string SubCategoryName;
        private string AdName;
        private string AdDesc;

        /// <summary>
        /// All Intent extras are read before the layout is set; a missing extra becomes null, and
        /// any exception here is swallowed, leaving a partly set up screen.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                this.AdID = Intent.GetStringExtra("AdID");
                this.LngID = Intent.GetStringExtra("LngID");
                this.ProfileID = Intent.GetStringExtra("ProfileID");
                this.CategoryID = Intent.GetStringExtra("CategoryID");
                this.CategoryName = Intent.GetStringExtra("CategoryName");
                this.SubCategoryID = Intent.GetStringExtra("SubCategoryID");
                this.SubCategoryName = Intent.GetStringExtra("SubCategoryName");
                this.AdName = Intent.GetStringExtra("AdName");
                this.AdDesc = Intent.GetStringExtra("AdDesc");

                // Create your application here
                SetContentView(Resource.Layout.EditAd);

                var btnToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
                var lblToolBarTitle = FindViewById<TextView>(Resource.Id.lblToolBarTitle);
                var btnToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);

                var btnSelectCategory = FindViewById<Button>(Resource.Id.btnSelectCategory);
                var btnSelectSubCategory = FindViewById<Button>(Resource.Id.btnSelectSubCategory);
                var txtAdName = FindViewById<EditText>(Resource.Id.txtAdName);
                var txtAdDesc = FindViewById<EditText>(Resource.Id.txtAdDesc);

                // The custom font comes from the asset path named in the fontName string resource;
                // the same load is repeated in each AlertDialog call.
                Typeface font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.fontName));
                lblToolBarTitle.SetTypeface(font, TypefaceStyle.Normal);
                btnSelectCategory.SetTypeface(font, TypefaceStyle.Normal);
                btnSelectSubCategory.SetTypeface(font, TypefaceStyle.Normal);

                btnToolBarCancel.Click += this.imbToolBarCancel_Click;
                btnToolBarSave.Click += this.imbToolBarSave_Click;


                // The fields are prefilled from the extras, so an unedited save sends the ad's
                // current values again.
                btnSelectCategory.Text = CategoryName;
                btnSelectSubCategory.Text = SubCategoryName;
                txtAdName.Text = AdName;
                txtAdDesc.Text = AdDesc;


            }
            catch (System.Exception)
            {

            }
        }
        /// <summary>
        /// Back does not close the screen directly; it asks for confirmation through the same
        /// dialog as the toolbar cancel button.
        /// </summary>
        public override void OnBackPressed()
        {
            AlertDialog("ConfirmCancel");
        }
        void imbToolBarCancel_Click(object sender, EventArgs e)
        {
            AlertDialog("ConfirmCancel");
        }
        /// <summary>
        /// Validates the two text fields, then either starts the async update or shows a centred
        /// toast with the first error found.
        /// </summary>
        void imbToolBarSave_Click(object sender, EventArgs e)
        {
            try
            {
                var btnSelectCategory = FindViewById<Button>(Resource.Id.btnSelectCategory);
                var btnSelectSubCategory = FindViewById<Button>(Resource.Id.btnSelectSubCategory);
                var txtAdName = FindViewById<EditText>(Resource.Id.txtAdName);
                var txtAdDesc = FindViewById<EditText>(Resource.Id.txtAdDesc);
                string _error = "";
                bool _validInput = false;

                // Checks run in order and stop at the first failure, so a blank name hides a blank
                // description; whitespace-only text counts as blank because of Trim.
                if (txtAdName.Text.Trim().Length == 0)
                {
                    txtAdName.RequestFocus();
                    _error = Resources.GetString(Resource.String.AdNameError);
                }
                else if (txtAdDesc.Text.Trim().Length == 0)
                {
                    txtAdDesc.RequestFocus();
                    _error = Resources.GetString(Resource.String.AdDescError);
                }
                else
                {
                    _validInput = true;
                }


                if (_validInput)
                {
                    // The completion handler is attached before the async call starts, and a new
                    // WSDB is created per save, so repeated taps start independent requests.
                    DT.WSDB ws = new DT.WSDB();
                    ws.UpadeAdCompleted += new DT.UpadeAdCompletedEventHandler(ws_UpadeAdCompleted);
                    // The name and description are sent untrimmed, as typed, even though
                    // validation trimmed them.
                    ws.UpadeAdAsync(Resources.GetString(Resource.String.WebsiteName), Resources.GetString(Resource.String.WebsiteKey), AdID, CategoryID, SubCategoryID, txtAdName.Text, txtAdDesc.Text);
                }
                else if (_error.Length != 0)
                {
                    Toast _toast = Toast.MakeText(this, _error, ToastLength.Long);
                    _toast.SetGravity(GravityFlags.CenterVertical, 0, 0);
                    _toast.Show();
                }

            }
            catch (System.Exception)
            {

            }
        }
        /// <summary>
        /// Runs when the update returns and turns the result into one of the dialogs; a failed or
        /// faulted call makes e.Result throw, which the catch turns into FailedSave.
        /// </summary>
        private void ws_UpadeAdCompleted(object sender, DT.UpadeAdCompletedEventArgs e)
        {
            try
            {
                // Only ReturnAffected 1 with ReturnValue above 0 shows success; ReturnAffected 1
                // with ReturnValue 0 or less shows no dialog at all, and any other ReturnAffected
                // shows FailedSave.
                if (e.Result.ReturnAffected == 1)
                {
                    if (e.Result.ReturnValue > 0)
                    {
                        AlertDialog("SuccessSave");
                    }
                }
                else
                {
                    AlertDialog("FailedSave");
                }
            }
            catch (System.Exception)
            {
                AlertDialog("FailedSave");
            }
        }
        /// <summary>
        /// Builds and shows one modal dialog from the shared AlertDialog layout; the AlertType
        /// string picks the message and which buttons are made visible and wired.
        /// </summary>
        public void AlertDialog(string AlertType)
        {
            try
            {
                View _dialogView = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);

                // Create() already returns the dialog itself, so builder is the shown dialog and
                // its Dismiss closes it.
                AlertDialog builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme).Create();
                builder.SetView(_dialogView);
                // Touching outside does not close the dialog, so only the wired buttons (or Back)
                // end it.
                builder.SetCanceledOnTouchOutside(false);

                var lblHeader = _dialogView.FindViewById<TextView>(Resource.Id.lblAlertHeader);
                var lblMessage = _dialogView.FindViewById<TextView>(Resource.Id.lblAlertMessage);

                var btnLeft = _dialogView.FindViewById<Button>(Resource.Id.btnAlertLeft);
                var btnRight = _dialogView.FindViewById<Button>(Resource.Id.btnAlertRight);
                var btnSingle = _dialogView.FindViewById<Button>(Resource.Id.btnAlertSingle);


                Typeface font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.fontName));
                lblHeader.SetTypeface(font, TypefaceStyle.Normal);
                lblMessage.SetTypeface(font, TypefaceStyle.Normal);
                btnLeft.SetTypeface(font, TypefaceStyle.Normal);
                btnRight.SetTypeface(font, TypefaceStyle.Normal);
                btnSingle.SetTypeface(font, TypefaceStyle.Normal);


                // The header label is styled but never given text. An AlertType other than the
                // three handled here still shows the dialog with no message set and no button made
                // visible.
                if (AlertType == "ConfirmCancel")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.ConfirmCancel);
                    btnLeft.Visibility = ViewStates.Visible;
                    btnLeft.Text = Resources.GetString(Resource.String.btnLeftYes);
                    btnRight.Visibility = ViewStates.Visible;
                    btnRight.Text = Resources.GetString(Resource.String.btnRightNo);

                    // Confirming cancel starts ProfileAds with the language, profile and DMLType
                    // "1", then finishes this screen so it is not left on the back stack.
                    btnLeft.Click += (object s, EventArgs e) =>
                    {
                        Intent _intent = new Intent(this, typeof(ProfileAds));
                        _intent.PutExtra("LngID", LngID);
                        _intent.PutExtra("ProfileID", ProfileID);
                        _intent.PutExtra("DMLType", "1");
                        StartActivity(_intent);
                        Finish();
                    };
                    btnRight.Click += (object s, EventArgs e) =>
                    {
                        builder.Dismiss();
                    };
                }
                else if (AlertType == "SuccessSave")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.SuccessSave);
                    btnSingle.Visibility = ViewStates.Visible;
                    btnSingle.Text = Resources.GetString(Resource.String.btnWarningOk);

                    // Success leaves the same way as a confirmed cancel, returning to ProfileAds
                    // with the same three extras.
                    btnSingle.Click += (object s, EventArgs e) =>
                    {
                        Intent _intent = new Intent(this, typeof(ProfileAds));
                        _intent.PutExtra("LngID", LngID);
                        _intent.PutExtra("ProfileID", ProfileID);
                        _intent.PutExtra("DMLType", "1");
                        StartActivity(_intent);
                        Finish();
                    };
                }
                else if (AlertType == "FailedSave")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.FailedSave);
                    btnSingle.Visibility = ViewStates.Visible;
                    btnSingle.Text = Resources.GetString(Resource.String.btnWarningCancel);

                    // On failure the dialog only closes, keeping the user's edits so the save can
                    // be retried.
                    btnSingle.Click += (object s, EventArgs e) =>
                    {
                        builder.Dismiss();
                    };
                }

                // Button handlers are attached per dialog instance, so each new call builds fresh
                // handlers.
                builder.Show();
            }
            catch (System.Exception)
            {

            }
        }
    }

    /// <summary>
    /// Changes the profile's mobile number: loads the country list and the current profile, lets
    /// the user pick a country and type a number, and saves both.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon",
        Theme = "@android:style/Theme.Holo.Light.NoActionBar",
        ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChangeMobileNumber : Activity
    {
        private string LngID;
        private string ProfileID;
        /// <summary>
        /// Filled in spinner order by Ws_GetCountriesCompleted; spinner position i maps to
        /// lstCountry[i - 1] because position 0 is the placeholder.
        /// </summary>
        private List<DT_Countries> lstCountry = new List<DT_Countries>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                this.LngID = Intent.GetStringExtra("LngID");
                this.ProfileID = Intent.GetStringExtra("ProfileID");

                // Create your application here
                SetContentView(Resource.Layout.ChangeMobileNumber);

                Typeface font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.fontName));
                var btnToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
                var lblToolBarTitle = FindViewById<TextView>(Resource.Id.lblToolBarTitle);
                var btnToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);

                lblToolBarTitle.SetTypeface(font, TypefaceStyle.Normal);


                btnToolBarCancel.Click += this.imbToolBarCancel_Click;
                btnToolBarSave.Click += this.imbToolBarSave_Click;

                // The countries request is started here, and Ws_GetCountriesCompleted then starts
                // the profile request, so the spinner exists before the profile is matched against
                // it.
                DT.WSDB Ws = new DT.WSDB();
                Ws.GetCountriesAsync(Resources.GetString(Resource.String.WebsiteName), Resources.GetString(Resource.String.WebsiteKey), this.LngID);
                Ws.GetCountriesCompleted += new DT.GetCountriesCompletedEventHandler(Ws_GetCountriesCompleted);
            }
            catch (System.Exception)
            {

            }
        }
        public override void OnBackPressed()
        {
            AlertDialog("ConfirmCancel");
        }
        void imbToolBarCancel_Click(object sender, EventArgs e)
        {
            AlertDialog("ConfirmCancel");
        }
        /// <summary>
        /// Validates the spinner and number, normalises the number, and sends it with the chosen
        /// country's ID; any exception shows the generic MsgError toast.
        /// </summary>
        void imbToolBarSave_Click(object sender, EventArgs e)
        {
            try
            {
                var spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                var txtCountryCode = FindViewById<EditText>(Resource.Id.txtCountryCode);
                var txtMobileNumber = FindViewById<EditText>(Resource.Id.txtMobileNumber);

                string _error = "";
                bool _validInput = false;
                // Position 0 means no country has been chosen (-1: the list has not loaded yet).
                // PerformClick reopens the dropdown so the user can pick one.
                if (spCountryCode.SelectedItemPosition <= 0)
                {
                    spCountryCode.PerformClick();
                    _error = Resources.GetString(Resource.String.CountryCodeError);
                }
                else if (txtMobileNumber.Text.Trim().Length == 0)
                {
                    txtMobileNumber.RequestFocus();
                    _error = Resources.GetString(Resource.String.MobileNumberError);
                }
                else if (DT_Validator.IsNumber(txtMobileNumber.Text.Trim()) == false || txtMobileNumber.Text.Trim().Length < 9)
                {
                    txtMobileNumber.RequestFocus();
                    _error = Resources.GetString(Resource.String.MobileNumberError2);
                }
                else
                {
                    _validInput = true;
                }

                if (_validInput)
                {
                    // Safe to index because the first check guarantees a position of 1 or more;
                    // position 3, for example, reads lstCountry[2].
                    DT_Countries dt = lstCountry[spCountryCode.SelectedItemPosition - 1];
                    string _mobile = txtMobileNumber.Text.Trim();
                    // A leading 0 is added when missing, so "912345678" is sent as "0912345678",
                    // while "0912345678" is sent unchanged.
                    if (_mobile.Substring(0, 1) != "0")
                    {
                        _mobile = "0" + _mobile;
                    }
                    // ws_ChangeMobileNumberCompleted stores the new number from this extra.
                    Intent.PutExtra("UserName", _mobile);

                    DT.WSDB ws = new DT.WSDB();
                    ws.ChangeMobileNumberCompleted += new DT.ChangeMobileNumberCompletedEventHandler(ws_ChangeMobileNumberCompleted);
                    // The saved value is the country ID plus the number with a leading 0, not the
                    // country dialling code.
                    ws.ChangeMobileNumberAsync(Resources.GetString(Resource.String.WebsiteName), Resources.GetString(Resource.String.WebsiteKey), this.ProfileID, dt.CountryID, _mobile);
                }
                else if (_error.Length != 0)
                {
                    Toast.MakeText(this, _error, ToastLength.Long).Show();
                }


            }
            catch (System.Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        private void ws_ChangeMobileNumberCompleted(object sender, DT.ChangeMobileNumberCompletedEventArgs e)
        {
            try
            {
                // A result of 1 means the change was saved, and the new number is then stored in
                // preferences as the user name. Both -1 and -2 show the same "number exists"
                // dialog. Any other result shows no dialog at all.
                if (e.Result == 1)
                {
                    var prefs = Android.App.Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private).Edit();
                    prefs.PutString("Welnetec:UserName", Intent.GetStringExtra("UserName"));
                    prefs.Commit();
                    AlertDialog("SuccessSave");
                }
                else if (e.Result == -1)
                {
                    AlertDialog("ExistsMobileNo");
                }
                else if (e.Result == -2)
                {
                    AlertDialog("ExistsMobileNo");
                }

            }
            catch (System.Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// Builds the spinner from the returned countries and keeps a parallel copy of each one in
        /// lstCountry, then starts the profile request.
        /// </summary>
        private void Ws_GetCountriesCompleted(object sender, DT.GetCountriesCompletedEventArgs e)
        {
            try
            {
                var spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                // The handler is attached before the adapter is set; the first selection event
                // reports position 0, which sCountryCode_ItemSelected ignores.
                spCountryCode.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(sCountryCode_ItemSelected);

                List<string> items = new List<string> { };
                // The placeholder at position 0 is what makes a position of 0 mean no country
                // chosen, and it shifts every country index by one.
                items.Add(Resources.GetString(Resource.String.PleaseSelect));
                foreach (DT.DT_Countries _country in e.Result)
                {
                    // Each label is the name, two spaces and the code in brackets, for example
                    // "Oman  (968)"; Ws_GetProfileCompleted rebuilds this exact text to find the
                    // profile's country.
                    items.Add(_country.Name + "  (" + _country.CountryCode + ")");

                    // Each entry is copied into the DT_Countries type used by the rest of this
                    // class rather than kept as the service type.
                    DT_Countries _item = new DT_Countries();
                    _item.CountryID = _country.CountryID;
                    _item.Name = _country.Name;
                    _item.NationalityName = _country.NationalityName;
                    _item.CountryCode = _country.CountryCode;
                    _item.CountryISO = _country.CountryISO;

                    lstCountry.Add(_item);
                }
                var adapter = new ArrayAdapter<string>(this, Resource.Drawable.spinnerItemText, items);
                adapter.SetDropDownViewResource(Resource.Drawable.spinnerItemMultiLineText);
                spCountryCode.Adapter = adapter;


                // The profile is fetched only after the adapter is set, so the label search below
                // has entries to compare.
                DT.WSDB Ws = new DT.WSDB();
                Ws.GetProfileAsync(Resources.GetString(Resource.String.WebsiteName), Resources.GetString(Resource.String.WebsiteKey), this.ProfileID, this.LngID);
                Ws.GetProfileCompleted += new DT.GetProfileCompletedEventHandler(Ws_GetProfileCompleted);
            }
            catch (System.Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        /// <summary>
        /// Selects the profile's country by comparing rebuilt labels and fills in the code and
        /// number; if no label matches, nothing is prefilled.
        /// </summary>
        private void Ws_GetProfileCompleted(object sender, DT.GetProfileCompletedEventArgs e)
        {
            try
            {
                var spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                var txtCountryCode = FindViewById<EditText>(Resource.Id.txtCountryCode);
                var txtMobileNumber = FindViewById<EditText>(Resource.Id.txtMobileNumber);

                foreach (DT.DT_Profiles item in e.Result)
                {
                    // The search starts at 1 to skip the placeholder, and break ends only this
                    // inner loop, after the first matching label.
                    for (int i = 1; i < spCountryCode.Count; i++)
                    {
                        if (spCountryCode.GetItemAtPosition(i).ToString() == item.CountryName + "  (" + item.CountryCodeName + ")")
                        {
                            spCountryCode.SetSelection(i);
                            txtCountryCode.Text = item.CountryCodeName;
                            string _mobile = item.MobileNo;
                            // A leading "00" is removed and then one more leading 0: "00912"
                            // becomes "912", "0912" becomes "912". A number shorter than two
                            // characters makes Substring throw, which ends in the MsgError toast.
                            if (_mobile.Substring(0, 2) == "00")
                            {
                                _mobile = _mobile.Substring(2);
                            }
                            if (_mobile.Substring(0, 1) == "0")
                            {
                                _mobile = _mobile.Substring(1);
                            }
                            txtMobileNumber.Text = _mobile;
                            break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }

        }
        /// <summary>
        /// Copies the chosen country's dialling code into the code field and moves focus to the
        /// number field.
        /// </summary>
        private void sCountryCode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                var spCountryCode = FindViewById<Spinner>(Resource.Id.spCountryCode);
                var txtCountryCode = FindViewById<EditText>(Resource.Id.txtCountryCode);
                var txtMobileNumber = FindViewById<EditText>(Resource.Id.txtMobileNumber);

                // Position 0 is the placeholder and has no lstCountry entry, so it is skipped; any
                // other position p reads lstCountry[p - 1].
                if (e.Position != 0)
                {
                    DT_Countries dt = lstCountry[e.Position - 1];
                    txtCountryCode.Text = dt.CountryCode;
                    txtMobileNumber.RequestFocus();
                }
            }
            catch (System.Exception)
            {

            }
        }
        /// <summary>
        /// Same dialog construction as EditAd's, but leaving the screen only calls Finish and
        /// passes nothing on.
        /// </summary>
        public void AlertDialog(string AlertType)
        {
            try
            {
                View _dialogView = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);

                AlertDialog builder = new AlertDialog.Builder(this, Resource.Style.AlertDialogTheme).Create();
                builder.SetView(_dialogView);
                builder.SetCanceledOnTouchOutside(false);

                var lblHeader = _dialogView.FindViewById<TextView>(Resource.Id.lblAlertHeader);
                var lblMessage = _dialogView.FindViewById<TextView>(Resource.Id.lblAlertMessage);

                var btnLeft = _dialogView.FindViewById<Button>(Resource.Id.btnAlertLeft);
                var btnRight = _dialogView.FindViewById<Button>(Resource.Id.btnAlertRight);
                var btnSingle = _dialogView.FindViewById<Button>(Resource.Id.btnAlertSingle);


                Typeface font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.fontName));
                lblHeader.SetTypeface(font, TypefaceStyle.Normal);
                lblMessage.SetTypeface(font, TypefaceStyle.Normal);
                btnLeft.SetTypeface(font, TypefaceStyle.Normal);
                btnRight.SetTypeface(font, TypefaceStyle.Normal);
                btnSingle.SetTypeface(font, TypefaceStyle.Normal);


                if (AlertType == "ConfirmCancel")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.ConfirmCancel);
                    btnLeft.Visibility = ViewStates.Visible;
                    btnLeft.Text = Resources.GetString(Resource.String.btnLeftYes);
                    btnRight.Visibility = ViewStates.Visible;
                    btnRight.Text = Resources.GetString(Resource.String.btnRightNo);

                    // Confirming cancel finishes this screen, returning to whatever activity
                    // started it.
                    btnLeft.Click += (object s, EventArgs e) =>
                    {
                        Finish();
                    };
                    btnRight.Click += (object s, EventArgs e) =>
                    {
                        builder.Dismiss();
                    };
                }
                else if (AlertType == "SuccessSave")
                {
                    lblMessage.Text = Resources.GetString(Resource.String.SuccessMobileNoSave);
                    btnSingle.Visibility = ViewStates.Visible;
                    btnSingle.Text = Resources.GetString(Resource.String.btnWarningOk);

                    // Success also just finishes; the new number is already in shared preferences
                    // by the time this dialog is shown.
                    btnSingle.Click += (object s, EventArgs e) =>
                    {
                        Finish();
                    };
                }
                else if (AlertType == "ExistsMobileNo")
                {
                    // The exists message uses only the right button, which closes the dialog so a
                    // different number can be entered.
                    lblMessage.Text = Resources.GetString(Resource.String.ExistsMobileNoNo);
                    btnRight.Visibility = ViewStates.Visible;
                    btnRight.Text = Resources.GetString(Resource.String.btnWarningCancel);

                    btnRight.Click += (object s, EventArgs e) =>
                    {
                        builder.Dismiss();
                    };
                }

                // The dialog is shown even for an unhandled AlertType, with only the layout's
                // default text and buttons.
                builder.Show();
            }
            catch (System.Exception)
            {

            }
        }
    }
}
