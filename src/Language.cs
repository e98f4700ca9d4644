/*
 * Switches the app between two languages, with language ID "2" meaning Arabic and "1" meaning
 * English. The button for the current language is greyed out and disabled. Tapping the other one
 * sends the choice to the web service. When the service reports affected rows, the new locale is
 * applied, the ID is saved to shared preferences, the task is cleared and SearchAdsLevel1 is
 * restarted with the new ID.
 */
namespace Welnetec.Droid
{
  using Android.App;
  using Android.Content;
  using Android.Widget;
  using Android.OS;
  using Android.Views;
  using System;
  using Welnetec.Droid.DT;

  [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  public class Language : Activity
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

        SetContentView(Resource.Layout.Setting_Language);

        ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
        TextView txtToolBar = FindViewById<TextView>(Resource.Id.txtToolBar);
        Button btnArabic = FindViewById<Button>(Resource.Id.btnArabic);
        Button btnEnglish = FindViewById<Button>(Resource.Id.btnEnglish);

        Android.Graphics.Typeface tfRegular = Android.Graphics.Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.Font_Regular));
        txtToolBar.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnArabic.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnEnglish.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);

        imbToolBarBack.Click += imbToolBarBack_Click;
        btnArabic.Click += btnLanguage_Click;
        btnEnglish.Click += btnLanguage_Click;

        // Any LngID other than "2", including null, counts as English, so the English button is
        // the one disabled.
        if (LngID == "2")
        {
          btnArabic.SetBackgroundColor(Android.Graphics.Color.Gray);
          btnArabic.SetTextColor(Android.Graphics.Color.White);
          btnArabic.Enabled = false;
        }
        else
        {
          btnEnglish.SetBackgroundColor(Android.Graphics.Color.Gray);
          btnEnglish.SetTextColor(Android.Graphics.Color.White);
          btnEnglish.Enabled = false;
        }
      }
      catch (Exception ex) { }
    }
    private void imbToolBarBack_Click(object sender, EventArgs e)
    {
      Finish();
    }
    /// <summary>
    /// Chooses the language by comparing the tapped button's visible text with the ArabicLanguage
    /// string resource. The Arabic button's text must therefore match that resource; any other text
    /// selects "1".
    /// </summary>
    private void btnLanguage_Click(object sender, EventArgs e)
    {
      try
      {
        if (((Button)sender).Text == Resources.GetString(Resource.String.ArabicLanguage))
        {
          LngID = "2";
        }
        else
        {
          LngID = "1";
        }
        WSDB ws = new WSDB();
        ws.UpdateLanguageAsync(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), ProfileID, LngID);
        ws.UpdateLanguageCompleted += ws_UpdateLanguageCompleted;
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// The change is applied only when the affected count is positive. Commit writes the preference
    /// synchronously before FinishAffinity closes this activity and those beneath it. The search
    /// screen then becomes the new root and is built under the new locale.
    /// </summary>
    private void ws_UpdateLanguageCompleted(object sender, UpdateLanguageCompletedEventArgs e)
    {
      try
      {
        if (e.Result.ReturnAffected > 0)
        {
          InitializeCulture(LngID);
          ISharedPreferencesEditor Pref = Application.Context.GetSharedPreferences("WelnetecApp", FileCreationMode.Private).Edit();
          Pref.PutString("Welnetec:LngID", LngID);
          Pref.Commit();
          FinishAffinity();
          Intent intent = new Intent(this, typeof(SearchAdsLevel1));
          intent.PutExtra("LngID", LngID);
          intent.PutExtra("ProfileID", ProfileID);
          StartActivity(intent);
        }
      }
      catch (Exception ex) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
    }
    /// <summary>
    /// Maps "2" to ar/JO and every other value to en/US. Sets both the Java default locale and the
    /// base context's resource configuration, so resources loaded afterwards use that language.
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
