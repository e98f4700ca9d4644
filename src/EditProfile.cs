/*
 * Lets the user edit a stored profile (first and last name, country, city, region, nationality,
 * date of birth and gender), reading it from and writing it back through WSDB web service calls.
 * Loading runs as a fixed chain: OnCreate asks for the countries; their completion fills the
 * country and nationality spinners and asks for the profile; the profile's completion fills the
 * form and asks for that country's cities; and the first city list selects the saved city and only
 * then starts listening to country changes. Every list spinner has a header item at position 0, so
 * spinner position n maps to entry n - 1 of lstCountry or lstCity. The one lstCountry serves both
 * the country and the nationality spinner. Saving checks the fields in a fixed order, sends
 * UpdateProfileAsync, and reports the outcome through AlertDialog, which also asks for
 * confirmation before leaving on cancel or back.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Welnetec.Droid.DT;
using System;
using System.Collections.Generic;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditProfile : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);

                // LngID goes with every web call below, and ProfileID picks the profile both to
                // load and to update.
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");

                SetContentView(Resource.Layout.EditProfile);

                // The font file path comes from the DefaultFont string resource and is loaded from
                // the app's assets.
                Typeface RegularFont = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.DefaultFont));

                ImageButton imbToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
                TextView txtToolbarTitle = FindViewById<TextView>(Resource.Id.txtToolbarTitle);
                ImageButton imbToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);
                EditText txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
                EditText txtLastName = FindViewById<EditText>(Resource.Id.txtLastName);
                EditText txtRegion = FindViewById<EditText>(Resource.Id.txtRegion);
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spCity = FindViewById<Spinner>(Resource.Id.spCity);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spYear = FindViewById<Spinner>(Resource.Id.spYear);
                Spinner spMonth = FindViewById<Spinner>(Resource.Id.spMonth);
                Spinner spDay = FindViewById<Spinner>(Resource.Id.spDay);
                RadioButton rdbMale = FindViewById<RadioButton>(Resource.Id.rdbMale);
                RadioButton rdbFemale = FindViewById<RadioButton>(Resource.Id.rdbFemale);

                //set font style:
                txtToolbarTitle.SetTypeface(RegularFont, TypefaceStyle.Normal);
                rdbMale.SetTypeface(RegularFont, TypefaceStyle.Normal);
                rdbFemale.SetTypeface(RegularFont, TypefaceStyle.Normal);

                imbToolBarCancel.Click += imbToolBarCancel_Click;
                imbToolBarSave.Click += imbToolBarSave_Click;

                //Load Countries
                WSDB WS = new WSDB();
                // Only the country list is requested here; the profile and the cities follow from
                // the completion handlers, in that order.
                WS.GetCountriesAsync(Resources.GetString(Resource.String.WSNameSpace), Resources.GetString(Resource.String.WSUserPASS), LngID);
                WS.GetCountriesCompleted += Ws_GetCountriesCompleted;

                //Set spDay data
                List<string> lstDay = new List<string>();
                // The "Day" header takes position 0, so position i holds day i. Save and load both
                // rely on this when they use the position as the day number.
                lstDay.Add(Resources.GetString(Resource.String.Day));
                // Days 1 to 31 are listed for every month. No check here ties the day to the
                // chosen month; the save does.
                for (int i = 1; i <= 31; i++)
                {
                    lstDay.Add(i.ToString());
                }

                ArrayAdapter<string> dpAdapterDay = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, lstDay);
                dpAdapterDay.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spDay.Adapter = dpAdapterDay;

                //Set spMonth data
                ArrayAdapter<string> dpAdapterMonth = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, Resources.GetStringArray(Resource.Array.Month));
                dpAdapterMonth.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spMonth.Adapter = dpAdapterMonth;

                //Set spYear data
                List<string> lstYear = new List<string>();
                lstYear.Add(Resources.GetString(Resource.String.Year));
                // The years run downward from CurrantYear - 20 to CurrantYear - 70, 51 entries
                // after the header. If the current year is Y, position 1 is Y - 20 and position 51
                // is Y - 70, so only birth years in that window can be chosen.
                int CurrantYear = DateTime.Now.Year;
                for (int i = CurrantYear - 20; i >= CurrantYear - 70; i--)
                {
                    lstYear.Add(i.ToString());
                }

                ArrayAdapter<string> dpAdapterYear = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, lstYear);
                dpAdapterYear.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spYear.Adapter = dpAdapterYear;
            }
            catch (Exception ex)
            {

            }
        }

        public override void OnBackPressed()
        {
            // Base is not called, so back never closes the screen directly; it only opens the
            // confirm dialog.
            AlertDialog("ConfirmCancel");
        }

        #region ToolBar
        void imbToolBarCancel_Click(object sender, EventArgs e)
        {
            AlertDialog("ConfirmCancel");
        }

        /// <summary>
        /// Validates the form, then sends the update. The first failing check focuses or opens its
        /// field and shows its message as a toast. Any exception, such as the country list not
        /// having loaded yet, ends in the failure alert instead.
        /// </summary>
        void imbToolBarSave_Click(object sender, EventArgs e)
        {
            try
            {
                EditText txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
                EditText txtLastName = FindViewById<EditText>(Resource.Id.txtLastName);
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spCity = FindViewById<Spinner>(Resource.Id.spCity);
                EditText txtRegion = FindViewById<EditText>(Resource.Id.txtRegion);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spYear = FindViewById<Spinner>(Resource.Id.spYear);
                Spinner spMonth = FindViewById<Spinner>(Resource.Id.spMonth);
                Spinner spDay = FindViewById<Spinner>(Resource.Id.spDay);
                RadioGroup rgpGender = FindViewById<RadioGroup>(Resource.Id.rgpGender);
                // rdb is null when no gender is checked, but it is read only after the gender
                // check has passed.
                RadioButton rdb = FindViewById<RadioButton>(rgpGender.CheckedRadioButtonId);

                string Msg = "";
                bool Valid = false;
                if (txtFirstName.Text.Trim().Length == 0)
                {
                    txtFirstName.RequestFocus();
                    Msg = Resources.GetString(Resource.String.ErrorFirstName);
                }
                else if (txtLastName.Text.Trim().Length == 0)
                {
                    txtLastName.RequestFocus();
                    Msg = Resources.GetString(Resource.String.ErrorLastName);
                }
                else if (spCountry.SelectedItemPosition == 0)
                {
                    // PerformClick opens the spinner's drop-down so the user is put straight onto
                    // the choices.
                    spCountry.PerformClick();
                    Msg = Resources.GetString(Resource.String.ErrorCountry);
                }
                else if (spCity.SelectedItemPosition <= 0)
                {
                    spCity.PerformClick();
                    Msg = Resources.GetString(Resource.String.ErrorCity);
                }
                else if (txtRegion.Text.Trim().Length == 0)
                {
                    txtRegion.RequestFocus();
                    Msg = Resources.GetString(Resource.String.ErrorRegion);
                }
                else if (spNationality.SelectedItemPosition == 0)
                {
                    spNationality.PerformClick();
                    Msg = Resources.GetString(Resource.String.ErrorNationality);
                }
                else if (spDay.SelectedItemPosition == 0 || spMonth.SelectedItemPosition == 0 || spYear.SelectedItemPosition == 0
                         || spDay.SelectedItemPosition > DateTime.DaysInMonth(Convert.ToInt32(spYear.SelectedItem), spMonth.SelectedItemPosition))
                {
                    // Of the three date parts, the first one missing opens, in order day, month,
                    // year. A day past the month's end (such as 31 April) opens none.
                    if (spDay.SelectedItemPosition == 0)
                    {
                        spDay.PerformClick();
                    }
                    else if (spMonth.SelectedItemPosition == 0)
                    {
                        spMonth.PerformClick();
                    }
                    else if (spYear.SelectedItemPosition == 0)
                    {
                        spYear.PerformClick();
                    }
                    Msg = Resources.GetString(Resource.String.ErrorDateOfBirth);
                }
                else if (rgpGender.CheckedRadioButtonId == -1)
                {
                    rgpGender.RequestFocus();
                    Msg = Resources.GetString(Resource.String.ErrorGender);
                }
                else
                {
                    Valid = true;
                }

                if (Valid)
                {
                    // The positions minus one skip the header. Nationality indexes lstCountry as
                    // well, because both spinners were built from that list in the same order.
                    DT_Countries Country = lstCountry[spCountry.SelectedItemPosition - 1];
                    DT_Cities City = lstCity[spCity.SelectedItemPosition - 1];
                    DT_Countries Nationality = lstCountry[spNationality.SelectedItemPosition - 1];
                    // The date is sent as year/month/day without zero padding. Year Y, month
                    // position 4 and day item "9" give "Y/4/9".
                    string DateOfBirth = spYear.SelectedItem + "/" + spMonth.SelectedItemPosition + "/" + spDay.SelectedItem;
                    string Gender;
                    // Gender is chosen by comparing the checked button's text with the Male
                    // string: a match sends "1", anything else "2". Load uses the same codes.
                    if (rdb.Text == Resources.GetString(Resource.String.Male))
                    {
                        Gender = "1";
                    }
                    else
                    {
                        Gender = "2";
                    }

                    WSDB WS = new WSDB();
                    // A new WSDB is made for each save, and its completion handler decides which
                    // alert follows.
                    WS.UpdateProfileCompleted += Ws_UpdateProfileCompleted;
                    WS.UpdateProfileAsync(Resources.GetString(Resource.String.WSNameSpace), Resources.GetString(Resource.String.WSUserPASS), ProfileID,
                                       txtFirstName.Text.Trim(), txtLastName.Text.Trim(), Country.CountryID, City.CityID, txtRegion.Text.Trim(),
                                       Nationality.CountryID, DateOfBirth, Gender);
                }
                else
                {
                    if (Msg.Length != 0)
                    {
                        Toast.MakeText(this, Msg, ToastLength.Long).Show();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure alert: OK only dismisses the dialog, so the user stays on the form with
                // the edits kept.
                AlertDialog("FaildSave");
            }
        }
        #endregion

        #region Event
        //Countries:
        void Ws_GetCountriesCompleted(object sender, GetCountriesCompletedEventArgs e)
        {
            try
            {
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);

                // The list is rebuilt on each call, holding copies of the returned items. Entry i
                // backs spinner position i + 1 in both spinners.
                lstCountry = new List<DT_Countries>();
                List<string> lstCountryName = new List<string>();
                List<string> lstNationalityName = new List<string>();

                //Add spCountry Header:                    
                lstCountryName.Add(Resources.GetString(Resource.String.Country));
                //Add spNationality Header:                                 
                lstNationalityName.Add(Resources.GetString(Resource.String.Nationality));

                foreach (Droid.DT.DT_Countries objDTCountry in e.Result)
                {
                    //for spCountry
                    lstCountryName.Add(objDTCountry.Name);
                    //for spNationality
                    lstNationalityName.Add(objDTCountry.NationalityName);

                    DT_Countries objCountry = new DT_Countries();
                    objCountry.CountryID = objDTCountry.CountryID;
                    objCountry.Name = objDTCountry.Name;
                    objCountry.NationalityName = objDTCountry.NationalityName;
                    lstCountry.Add(objCountry);
                }

                ArrayAdapter<string> dpAdapterCountry = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, lstCountryName);
                dpAdapterCountry.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spCountry.Adapter = dpAdapterCountry;

                ArrayAdapter<string> dpAdapterNationality = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, lstNationalityName);
                dpAdapterNationality.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spNationality.Adapter = dpAdapterNationality;

                //next: Get Data
                WSDB WS = new WSDB();
                // The profile request is made only after both spinners have their items, so the
                // loaded names have something to match.
                WS.GetProfileAsync(Resources.GetString(Resource.String.WSNameSpace), Resources.GetString(Resource.String.WSUserPASS), ProfileID, LngID);
                WS.GetProfileCompleted += Ws_GetProfileCompleted;
            }
            catch (Exception ex)
            {
                // On any error the user sees MsgError, and the chain stops: no profile or city
                // fetch follows.
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Copies the profile's values into the form. Records are handled in order, each
        /// overwriting the same fields and starting its own city fetch.
        /// </summary>
        void Ws_GetProfileCompleted(object sender, GetProfileCompletedEventArgs e)
        {
            try
            {
                EditText txtFirstName = FindViewById<EditText>(Resource.Id.txtFirstName);
                EditText txtLastName = FindViewById<EditText>(Resource.Id.txtLastName);
                Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                EditText txtRegion = FindViewById<EditText>(Resource.Id.txtRegion);
                Spinner spNationality = FindViewById<Spinner>(Resource.Id.spNationality);
                Spinner spYear = FindViewById<Spinner>(Resource.Id.spYear);
                Spinner spMonth = FindViewById<Spinner>(Resource.Id.spMonth);
                Spinner spDay = FindViewById<Spinner>(Resource.Id.spDay);
                RadioButton rdbMale = FindViewById<RadioButton>(Resource.Id.rdbMale);
                RadioButton rdbFemale = FindViewById<RadioButton>(Resource.Id.rdbFemale);

                foreach (Droid.DT.DT_Profiles objDTProfile in e.Result)
                {
                    txtFirstName.Text = objDTProfile.FirstName;
                    txtLastName.Text = objDTProfile.LastName;

                    //Country:
                    for (int i = 1; i < spCountry.Count; i++)
                    {
                        if (spCountry.GetItemAtPosition(i).ToString() == objDTProfile.CountryName)
                        {
                            spCountry.SetSelection(i);
                            break;
                        }
                    }

                    // The city can't be selected yet because its list isn't loaded. The name is
                    // kept for Ws_GetCitiesCompleted to match.
                    CityName = objDTProfile.CityName;

                    //Nationality:
                    for (int i = 1; i < spNationality.Count; i++)
                    {
                        if (spNationality.GetItemAtPosition(i).ToString() == objDTProfile.NationalityName)
                        {
                            spNationality.SetSelection(i);
                            break;
                        }
                    }

                    txtRegion.Text = objDTProfile.Region;

                    //Birthday
                    string[] DateOfBirth = objDTProfile.Birthday.Split('-');
                    //Year:
                    for (int i = 1; i < spYear.Count; i++)
                    {
                        // The year is matched by text, so a year outside the spinner's 51-year
                        // window leaves it on the header.
                        if (spYear.GetItemAtPosition(i).ToString() == DateOfBirth[0])
                        {
                            spYear.SetSelection(i);
                            break;
                        }
                    }

                    //Month:
                    spMonth.SetSelection(Convert.ToInt32(DateOfBirth[1]));

                    //Day:
                    spDay.SetSelection(Convert.ToInt32(DateOfBirth[2]));

                    //Gender:
                    if (objDTProfile.GenderID == "1")
                    {
                        rdbMale.Checked = true;
                    }
                    else
                    {
                        rdbFemale.Checked = true;
                    }

                    //next: Get Data
                    WSDB WS = new WSDB();
                    // The cities are fetched for the profile's own CountryID, after CityName is
                    // stored, so the completion can select the saved city.
                    WS.GetCitiesAsync(Resources.GetString(Resource.String.WSNameSpace), Resources.GetString(Resource.String.WSUserPASS), objDTProfile.CountryID, LngID);
                    WS.GetCitiesCompleted += Ws_GetCitiesCompleted;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        #endregion

        #region Cities
        /// <summary>
        /// Runs only for user-driven changes after the first city load, because it is attached
        /// there. Choosing the header (position 0) does nothing and keeps the current city list.
        /// </summary>
        void sCountry_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            try
            {
                if (e.Position != 0)
                {
                    DT_Countries Country = lstCountry[e.Position - 1];
                    // The old country's cities go at once, so none can be saved with the new country.
                    FindViewById<Spinner>(Resource.Id.spCity).Adapter = null;
                    WSDB WS = new WSDB();
                    WS.GetCitiesAsync(Resources.GetString(Resource.String.WSNameSpace), Resources.GetString(Resource.String.WSUserPASS), Country.CountryID, LngID);
                    WS.GetCitiesCompleted += Ws_GetCitiesCompleted;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Rebuilds lstCity and the city spinner from the result, with the "City" header at
        /// position 0 so spinner position n maps to lstCity[n - 1].
        /// </summary>
        void Ws_GetCitiesCompleted(object sender, GetCitiesCompletedEventArgs e)
        {
            try
            {
                Spinner spCity = FindViewById<Spinner>(Resource.Id.spCity);

                lstCity = new List<DT_Cities>();
                List<string> lstCityName = new List<string>();
                //Add Header:                    
                lstCityName.Add(Resources.GetString(Resource.String.City));

                foreach (Droid.DT.DT_Cities objDTCity in e.Result)
                {
                    lstCityName.Add(objDTCity.Name);

                    DT_Cities objCity = new DT_Cities();
                    objCity.CityID = objDTCity.CityID;
                    objCity.Name = objDTCity.Name;
                    lstCity.Add(objCity);
                }

                ArrayAdapter<string> dpAdapterCity = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, lstCityName);
                dpAdapterCity.SetDropDownViewResource(Resource.Layout.SpinnerDropDownItem);
                spCity.Adapter = dpAdapterCity;

                // check if show data
                if (!isPostBack)
                {
                    // The saved city is selected by name, starting at 1 to skip the header. With
                    // no match, the spinner stays on its header.
                    for (int i = 1; i < spCity.Count; i++)
                    {
                        if (spCity.GetItemAtPosition(i).ToString() == CityName)
                        {
                            spCity.SetSelection(i);
                            break;
                        }
                    }

                    Spinner spCountry = FindViewById<Spinner>(Resource.Id.spCountry);
                    // Until here no handler is attached to spCountry, so the country set while
                    // loading starts no city fetch of its own. From here on, each country the user
                    // picks reloads the cities.
                    spCountry.ItemSelected += sCountry_ItemSelected;
                    isPostBack = true;
                }
            }
            catch (Exception ex)
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// The update result decides the alert type: a successful save closes the screen from its
        /// OK button, while a failed one leaves the form open.
        /// </summary>
        void Ws_UpdateProfileCompleted(object sender, UpdateProfileCompletedEventArgs e)
        {
            try
            {
                // Success needs exactly one affected row and a returned value equal to this
                // ProfileID. Anything else, or a failed call, shows the failure alert type.
                if (e.Result.ReturnAffected == 1)
                {
                    if (e.Result.ReturnValue.ToString() == ProfileID)
                    {
                        AlertDialog("SuccessSave");
                    }
                    else
                    {
                        AlertDialog("FaildSave");
                    }
                }
                else
                {
                    AlertDialog("FaildSave");
                }

            }
            catch (Exception ex)
            {
                AlertDialog("FaildSave");
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Builds a new custom dialog on each call from the AlertViewMsg layout, styles its texts,
        /// and sets up one of three types. Only the buttons a type needs are made visible; the
        /// others keep whatever visibility the layout gives them. Any other AlertType still shows
        /// the dialog, with only the fonts applied.
        /// </summary>
        public void AlertDialog(string AlertType)
        {
            try
            {
                View view = LayoutInflater.Inflate(Resource.Layout.AlertViewMsg, null);
                // Create() returns the dialog itself, so the variable named builder is the dialog
                // that is shown and dismissed below.
                Android.App.AlertDialog builder = new Android.App.AlertDialog.Builder(this, Resource.Style.FullHeightDialog).Create();
                builder.SetView(view);
                // A touch outside the dialog does not close it, so the user has to answer through
                // its buttons.
                builder.SetCanceledOnTouchOutside(false);
                // set view
                TextView txtTitle = view.FindViewById<TextView>(Resource.Id.txtTitle);
                TextView txtMsg = view.FindViewById<TextView>(Resource.Id.txtMsg);
                Button btnCancel = view.FindViewById<Button>(Resource.Id.btnCancel);
                Button btnConfirm = view.FindViewById<Button>(Resource.Id.btnConfirm);
                Button btnSuccess = view.FindViewById<Button>(Resource.Id.btnSuccess);

                Typeface RegularFont = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.DefaultFont));
                txtTitle.SetTypeface(RegularFont, TypefaceStyle.Normal);
                txtMsg.SetTypeface(RegularFont, TypefaceStyle.Normal);
                btnCancel.SetTypeface(RegularFont, TypefaceStyle.Normal);
                btnConfirm.SetTypeface(RegularFont, TypefaceStyle.Normal);
                btnSuccess.SetTypeface(RegularFont, TypefaceStyle.Normal);


                // ConfirmCancel: No only closes the dialog, while Yes finishes the activity and
                // discards any unsaved edits.
                if (AlertType == "ConfirmCancel")
                {
                    txtMsg.Text = Resources.GetString(Resource.String.AlertMsgCancel);
                    btnCancel.Visibility = Android.Views.ViewStates.Visible;
                    btnCancel.Text = Resources.GetString(Resource.String.No);

                    btnSuccess.Visibility = Android.Views.ViewStates.Visible;
                    btnSuccess.Text = Resources.GetString(Resource.String.Yes);

                    btnCancel.Click += delegate
                    {
                        builder.Dismiss();
                    };

                    btnSuccess.Click += delegate
                    {
                        Finish();
                    };
                }
                else if (AlertType == "SuccessSave")
                {
                    txtMsg.Text = Resources.GetString(Resource.String.AlertSuccessSaveMsg);
                    btnConfirm.Visibility = Android.Views.ViewStates.Visible;
                    btnConfirm.Text = Resources.GetString(Resource.String.Ok);

                    // After a successful save, OK closes the edit screen.
                    btnConfirm.Click += delegate
                    {
                        Finish();
                    };
                }
                else if (AlertType == "FaildSave")
                {
                    txtMsg.Text = Resources.GetString(Resource.String.MsgError);
                    btnConfirm.Visibility = Android.Views.ViewStates.Visible;
                    btnConfirm.Text = Resources.GetString(Resource.String.Ok);

                    btnConfirm.Click += delegate
                    {
                        // After a failed save, OK stays on the screen with the edits kept.
                        builder.Dismiss();
                    };
                }

                builder.Show();
            }
            catch (Exception ex)
            {

            }
        }
        #endregion

        #region Define
        /// <summary>
        /// Language ID read from the intent and passed to each fetch of countries, profile and
        /// cities.
        /// </summary>
        private string LngID;
        /// <summary>
        /// Read from the intent. It selects the profile to load and update, and must equal the
        /// update's ReturnValue for the save to count as a success.
        /// </summary>
        private string ProfileID;
        /// <summary>
        /// Carries the loaded profile's city name from Ws_GetProfileCompleted to the first
        /// Ws_GetCitiesCompleted.
        /// </summary>
        private string CityName;
        /// <summary>
        /// False until the first city list is handled. It then switches on country-change handling
        /// and stops the saved-city selection from running again.
        /// </summary>
        private bool isPostBack;
        /// <summary>
        /// Filled by Ws_GetCountriesCompleted. It backs both the country and the nationality
        /// spinner, offset by one for their headers.
        /// </summary>
        private List<DT_Countries> lstCountry;
        /// <summary>
        /// Replaced on every city load, so it always matches the city spinner's current items,
        /// offset by one for the header.
        /// </summary>
        private List<DT_Cities> lstCity;
        private List<DT_Profiles> lstProfile = new List<DT_Profiles>();
        #endregion
    }
}
