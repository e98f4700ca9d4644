/*
 * Signs a user in with a country, a mobile number and a password. On creation it requests the
 * country list asynchronously. When the list arrives, the spinner gets a prompt row followed by
 * one row per country, and lstCountry holds the same countries offset by one, which every spinner
 * lookup depends on. A country is preselected from the phone network, falling back to "jo". A
 * successful login stores the credentials, applies the returned language and restarts the task at
 * SearchAdsLevel1. The service's error codes each map to a dialog.
 */
namespace Welnetec.Droid
{
  using Android.App;
  using Android.Graphics;
  using Android.Widget;
  using Android.OS;
  using Android.Content;
  using Android.Telephony;
  using Android.Views;
  using System;
  using System.Collections.Generic;
  using Welnetec.Droid.DT;
  using Xamarin.Essentials;

  [Activity(Label = "@string/Login", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  public class Login : Activity
  {
    private string LngID;
    /// <summary>
    /// Holds the countries in spinner order without the prompt row, so spinner position p maps to
    /// lstCountry[p - 1].
    /// </summary>
    private List<DT_Countries> lstCountry = new List<DT_Countries>();

    protected override void OnCreate(Bundle savedInstanceState)
    {
      try
      {
        base.OnCreate(savedInstanceState);
        LngID = Intent.GetStringExtra("LngID");

        SetContentView(Resource.Layout.Setting_Login);

        OverridePendingTransition(Resource.Animation.oldfadein, Resource.Animation.oldfadeout);

        Typeface tfLight = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.Font_Light));
        Typeface tfRegular = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.Font_Regular));

        ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
        TextView txtToolBar = FindViewById<TextView>(Resource.Id.txtToolBar);
        EditText etxCountryCode = FindViewById<EditText>(Resource.Id.etxCountryCode);
        Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
        EditText etxMobile = FindViewById<EditText>(Resource.Id.etxMobile);
        EditText etxPassword = FindViewById<EditText>(Resource.Id.etxPassword);
        Button btnLogin = FindViewById<Button>(Resource.Id.btnLogin);
        Button btnForgotPass = FindViewById<Button>(Resource.Id.btnForgotPass);

        txtToolBar.SetTypeface(tfRegular, TypefaceStyle.Normal);
        etxCountryCode.SetTypeface(tfLight, TypefaceStyle.Normal);
        etxMobile.SetTypeface(tfLight, TypefaceStyle.Normal);
        etxPassword.SetTypeface(tfLight, TypefaceStyle.Normal);
        btnLogin.SetTypeface(tfRegular, TypefaceStyle.Normal);
        btnForgotPass.SetTypeface(tfRegular, TypefaceStyle.Normal);

        imbToolBarBack.Click += imbToolBarBack_Click;
        btnLogin.Click += Login_Click;
        btnForgotPass.Click += BtnForgotPass_Click;

        WSDB ws = new WSDB();
        ws.GetCountriesAsync(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), LngID);
        ws.GetCountriesCompleted += ws_GetCountriesCompleted;

        etxCountryCode.Click += etxCountryCode_Click;
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// Tapping the code field opens the country spinner's choices, so the code is set by picking a
    /// country.
    /// </summary>
    private void etxCountryCode_Click(object sender, EventArgs e)
    {
      Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
      sCountryCode.PerformClick();
    }
    /// <summary>
    /// iIndex is increased before each comparison, so it equals list index + 1, which is the
    /// spinner position. For example, a network ISO matching lstCountry[4] selects position 5. If
    /// the selection is still the prompt at 0, because nothing matched or the network ISO is empty,
    /// "jo" is tried next. If that fails too, the prompt stays selected.
    /// </summary>
    private void SetUserCountryInfo()
    {
      try
      {
        TelephonyManager tM = (TelephonyManager)GetSystemService(Context.TelephonyService);
        Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);

        int iIndex = 0;
        foreach (DT_Countries C in lstCountry)
        {
          iIndex++;
          if (C.CountryISO.ToLower() == tM.NetworkCountryIso.ToLower())
          {
            sCountryCode.SetSelection(iIndex);
            break;
          }
        }
        if (sCountryCode.SelectedItemPosition == 0)
        {
          iIndex = 0;
          foreach (DT_Countries C in lstCountry)
          {
            iIndex++;
            if (C.CountryISO.ToLower() == "jo")
            {
              sCountryCode.SetSelection(iIndex);
              break;
            }
          }
        }
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// Builds each spinner row as the name, two spaces and the dial code in brackets; for example,
    /// name "X" and code "Y" give "X  (Y)". Each country is also copied into lstCountry in the same
    /// order. Setting the adapter and the default selection happen only after the list is complete,
    /// so positions line up. Any exception shows the Error dialog.
    /// </summary>
    private void ws_GetCountriesCompleted(object sender, GetCountriesCompletedEventArgs e)
    {
      try
      {
        Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
        sCountryCode.ItemSelected += sCountryCode_ItemSelected;
        List<string> CountryCode = new List<string>();
        CountryCode.Add(Resources.GetString(Resource.String.CountryCode));
        foreach (DT.DT_Countries Country in e.Result)
        {
          CountryCode.Add(Country.Name + "  (" + Country.CountryCode + ")");
          DT_Countries objCountry = new DT_Countries
          {
            CountryID = Country.CountryID,
            Name = Country.Name,
            CountryCode = Country.CountryCode,
            CountryISO = Country.CountryISO
          };
          lstCountry.Add(objCountry);
        }
        ArrayAdapter<string> adpCountry = new ArrayAdapter<string>(this, Resource.Drawable.adapter, CountryCode);
        adpCountry.SetDropDownViewResource(Resource.Drawable.adapter_dropdown);
        sCountryCode.Adapter = adpCountry;

        SetUserCountryInfo();
      }
      catch (Exception ex) { AlertDialog("Error"); }
    }
    /// <summary>
    /// Position 0 is the prompt row and changes nothing. Any other position copies that country's
    /// dial code into the code field and moves focus to the mobile field.
    /// </summary>
    private void sCountryCode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
    {
      try
      {
        Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
        EditText etxCountryCode = FindViewById<EditText>(Resource.Id.etxCountryCode);
        EditText etxMobile = FindViewById<EditText>(Resource.Id.etxMobile);
        if (e.Position != 0)
        {
          DT_Countries C = lstCountry[e.Position - 1];
          etxCountryCode.Text = C.CountryCode;
          etxMobile.RequestFocus();
        }
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// Checks the country, then the trimmed mobile number, then the password, stopping at the first
    /// one missing. That control gets focus, or the spinner opens, and a toast explains what is
    /// missing. The password is not trimmed, so spaces count as input.
    /// </summary>
    private void Login_Click(object sender, EventArgs e)
    {
      try
      {
        Spinner sCountryCode = FindViewById<Spinner>(Resource.Id.sCountryCode);
        EditText etxMobile = FindViewById<EditText>(Resource.Id.etxMobile);
        EditText etxPassword = FindViewById<EditText>(Resource.Id.etxPassword);

        string Msg = "";
        bool DoLogin = false;
        if (sCountryCode.SelectedItemPosition == 0)
        {
          sCountryCode.PerformClick();
          Msg = Resources.GetString(Resource.String.LoginCountryCode);
        }
        else if (etxMobile.Text.Trim().Length == 0)
        {
          etxMobile.RequestFocus();
          Msg = Resources.GetString(Resource.String.LoginMobile);
        }
        else if (etxPassword.Text.Length == 0)
        {
          etxPassword.RequestFocus();
          Msg = Resources.GetString(Resource.String.LoginPassword);
        }
        else
        {
          DoLogin = true;
        }
        if (DoLogin)
        {
          WSDB ws = new WSDB();
          ws.LoginCompleted += Ws_LoginCompleted;

          DT_Countries C = lstCountry[sCountryCode.SelectedItemPosition - 1];
          string Mobile = etxMobile.Text.Trim();
          // A purely numeric mobile number that does not start with "0" gets a leading "0"; for
          // example "12345" is sent as "012345". The country goes to the service as its ISO code
          // rather than its dial code.
          if (DT_Validator.IsNumber(Mobile) && Mobile.Substring(0, 1) != "0")
          {
            Mobile = "0" + Mobile;
          }
          ws.LoginAsync(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), Mobile, etxPassword.Text, C.CountryISO);
        }
        else
        {
          Toast.MakeText(this, Msg, ToastLength.Short).Show();
        }
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// ReturnValue is compared as a string: "1" means success, "-1" an unknown mobile number and
    /// "-2" a wrong password. On success the stored user name is the mobile field's raw text, not
    /// the number sent. The country saved is the network ISO, not the spinner's choice. The
    /// language and profile come from the login result.
    /// </summary>
    private void Ws_LoginCompleted(object sender, LoginCompletedEventArgs e)
    {
      try
      {
        if (e.Result.ReturnValue == "1")
        {
          EditText etxMobile = FindViewById<EditText>(Resource.Id.etxMobile);
          EditText etxPassword = FindViewById<EditText>(Resource.Id.etxPassword);
          TelephonyManager tM = (TelephonyManager)GetSystemService(Context.TelephonyService);
          ISharedPreferencesEditor Pref = Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private).Edit();
          Pref.PutString("Welnetec:UserName", etxMobile.Text);
          // The secure write is started without awaiting it, while the other values go through the
          // preferences editor committed below.
          SecureStorage.SetAsync("Welnetec:Password", etxPassword.Text);
          Pref.PutString("Welnetec:CountryISO", tM.NetworkCountryIso);
          Pref.Commit();
          LngID = e.Result.LngID;
          InitializeCulture(LngID);
          // Clears this activity and those beneath it, so SearchAdsLevel1 starts as the root under
          // the returned language.
          FinishAffinity();
          Intent intent = new Intent(this, typeof(SearchAdsLevel1));
          intent.PutExtra("LngID", LngID);
          intent.PutExtra("ProfileID", e.Result.ProfileID);
          StartActivity(intent);
        }
        else if (e.Result.ReturnValue == "-1")
        {
          AlertDialog("WrongMobileNo");
        }
        else if (e.Result.ReturnValue == "-2")
        {
          AlertDialog("WrongPassword");
        }
      }
      catch (Exception ex) { AlertDialog("Error"); }
    }
    private void BtnForgotPass_Click(object sender, EventArgs e)
    {
      Intent intent = new Intent(this, typeof(ResetPassword));
      intent.PutExtra("LngID", LngID);
      StartActivity(intent);
    }
    /// <summary>
    /// Uses the same layout as the other screens. Each known type sets only the message and a
    /// single negative button that closes the dialog, and leaves the title as the layout defines
    /// it. Touching outside does not close the dialog.
    /// </summary>
    public void AlertDialog(string AlertType)
    {
      try
      {
        View layout = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);

        var builder = new Android.App.AlertDialog.Builder(this, Resource.Style.AlertDialogStyle).Create();

        builder.SetView(layout);
        builder.SetCanceledOnTouchOutside(false);

        TextView txtTitle = layout.FindViewById<TextView>(Resource.Id.AlertTitle);
        TextView txtMessage = layout.FindViewById<TextView>(Resource.Id.message);
        Button btnPositive = layout.FindViewById<Button>(Resource.Id.positiveButton);
        Button btnNeutral = layout.FindViewById<Button>(Resource.Id.neutralButton);
        Button btnNegative = layout.FindViewById<Button>(Resource.Id.negativeButton);

        Android.Graphics.Typeface tfRegular = Android.Graphics.Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.Font_Regular));
        txtTitle.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        txtMessage.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnPositive.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnNeutral.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnNegative.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        if (AlertType == "WrongMobileNo")
        {
          txtMessage.Text = Resources.GetString(Resource.String.WrongMobileNo);
          btnNegative.Visibility = ViewStates.Visible;
          btnNegative.Text = Resources.GetString(Resource.String.AlertType_No);
          btnNegative.Click += (s, e) =>
          {
            builder.Dismiss();
          };
        }
        else if (AlertType == "WrongPassword")
        {
          txtMessage.Text = Resources.GetString(Resource.String.WrongPassword);
          btnNegative.Visibility = ViewStates.Visible;
          btnNegative.Text = Resources.GetString(Resource.String.AlertType_No);
          btnNegative.Click += (s, e) =>
          {
            builder.Dismiss();
          };
        }
        else if (AlertType == "Error")
        {
          txtMessage.Text = Resources.GetString(Resource.String.MsgError);
          btnNegative.Visibility = ViewStates.Visible;
          btnNegative.Text = Resources.GetString(Resource.String.AlertType_No);
          btnNegative.Click += (s, e) =>
          {
            builder.Dismiss();
          };
        }
        builder.Show();
      }
      catch (Exception ex) { }
    }
    private void imbToolBarBack_Click(object sender, EventArgs e)
    {
      Finish();
    }
    /// <summary>
    /// Maps "2" to ar/JO and anything else to en/US. It updates the default locale and the base
    /// context's resources, so the next activity loads strings in the language the login returned.
    /// </summary>
    private void InitializeCulture(string LngID) // Re-set your App Content Language
    {
      try
      {
        string lng = "en";
        string ctry = "US";

        if (LngID == "2")
        {
          lng = "ar";
          ctry = "JO";
        }
        Java.Util.Locale locale = new Java.Util.Locale(lng, ctry);
        Java.Util.Locale.Default = locale;
        Android.Content.Res.Configuration config = new Android.Content.Res.Configuration
        {
          Locale = locale
        };
        BaseContext.Resources.UpdateConfiguration(config, BaseContext.Resources.DisplayMetrics);
      }
      catch (Exception ex) { }
    }
  }
}
