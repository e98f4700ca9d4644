/*
 * Collects a title and description for a new ad under a category and subcategory handed in by the
 * launching screen, and sends it to the web service. Saving first checks whether the profile is
 * activated; an inactive profile is sent to account confirmation instead. An active profile also
 * needs a stored location: if the service reports either coordinate as "0", the device's GPS
 * position is fetched and stored before the ad is saved. SaveAd validates the two text fields and
 * starts the asynchronous insert, and its completion handler chooses which dialog to show.
 * AlertDialog builds every confirm, success and failure prompt from one custom layout.
 */
namespace Welnetec.Droid
{
  using Android.App;
  using Android.Content;
  using Android.Locations;
  using Android.Widget;
  using Android.OS;
  using Android.Views;
  using System;
  using Welnetec.Droid.DT;

  [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
  public class InsertAd : Activity
  {
    /// <summary>
    /// Filled from the launching intent's extras in OnCreate; an extra that is absent leaves its
    /// field null. The IDs go to the web service on insert and are forwarded to the next screens.
    /// </summary>
    private string LngID;
    private string ProfileID;
    private string CategoryID;
    private string CategoryName;
    private string SubCategoryID;
    private string SubCategoryName;

    /// <summary>
    /// The category and subcategory stay fixed on this screen: their names only become the two
    /// buttons' text, and no click handler is attached to those buttons. Any exception during setup
    /// is swallowed, so the screen can be left partly set up.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState)
    {
      try
      {
        base.OnCreate(savedInstanceState);
        LngID = Intent.GetStringExtra("LngID");
        ProfileID = Intent.GetStringExtra("ProfileID");
        CategoryID = Intent.GetStringExtra("CategoryID");
        CategoryName = Intent.GetStringExtra("CategoryName");
        SubCategoryID = Intent.GetStringExtra("SubCategoryID");
        SubCategoryName = Intent.GetStringExtra("SubCategoryName");

        SetContentView(Resource.Layout.Ad_InsertAd);

        ImageButton imbToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
        TextView txtToolBar = FindViewById<TextView>(Resource.Id.txtToolBar);
        ImageButton imbToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);

        Button btnCategory = FindViewById<Button>(Resource.Id.btnCategory);
        Button btnSubCategory = FindViewById<Button>(Resource.Id.btnSubCategory);
        EditText etxTitle = FindViewById<EditText>(Resource.Id.etxTitle);
        EditText etxDescription = FindViewById<EditText>(Resource.Id.etxDescription);

        // The font file name comes from a string resource and is loaded from the app's assets.
        // AlertDialog repeats the same lookup for its own views.
        Android.Graphics.Typeface tfRegular = Android.Graphics.Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.Font_Regular));
        txtToolBar.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnCategory.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);
        btnSubCategory.SetTypeface(tfRegular, Android.Graphics.TypefaceStyle.Normal);

        imbToolBarCancel.Click += imbToolBarCancel_Click;
        imbToolBarSave.Click += imbToolBarSave_Click;

        btnCategory.Text = CategoryName;
        btnSubCategory.Text = SubCategoryName;
      }
      catch (Exception ex) { }
    }

    /// <summary>
    /// The back key goes through the same confirmation as the cancel button, so the screen closes
    /// only when the user answers yes.
    /// </summary>
    public override void OnBackPressed()
    {
      AlertDialog("ConfirmCancel");
    }
    private void imbToolBarCancel_Click(object sender, EventArgs e)
    {
      AlertDialog("ConfirmCancel");
    }

    /// <summary>
    /// Reports only whether the GPS provider is switched on in system settings, not whether a
    /// position is actually available.
    /// </summary>
    private bool CheckGPSStatus()
    {
      LocationManager locationManager = (LocationManager)GetSystemService(LocationService);
      if (!locationManager.IsProviderEnabled(LocationManager.GpsProvider))
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// CheckActivation and GetLocation return their results directly and so run on the click
    /// thread. Any exception from them, from an empty location array or from the position request
    /// after the await ends up in the catch and shows the FailedSave dialog.
    /// </summary>
    private async void imbToolBarSave_Click(object sender, EventArgs e)
    {
      try
      {
        WSDB ws = new WSDB();

        if (ws.CheckActivation(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), ProfileID))
        {
          DT_Profiles[] Location = ws.GetLocation(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), ProfileID);
          
          // Compares the stored coordinates as strings. Only when both differ from "0" is the ad
          // saved at once; for example "31.9" and "0" still takes the GPS branch.
          if (Location[0].Latitude != "0" && Location[0].Longitude != "0")
          {
            SaveAd();
          }
          else
          {
            if (CheckGPSStatus())
            {
              Plugin.Geolocator.Abstractions.IGeolocator locator = Plugin.Geolocator.CrossGeolocator.Current;
              // The request uses a desired accuracy of 50 and a timeout of 10000, which this int
              // overload reads as milliseconds. A timeout raises an exception that the catch turns
              // into the failure dialog.
              locator.DesiredAccuracy = 50;

              Plugin.Geolocator.Abstractions.Position LocationValue = await locator.GetPositionAsync(10000);

              // The position is stored on the profile before saving, so the next save for this
              // profile takes the direct branch above.
              ws.UpdateLocation(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), ProfileID, LocationValue.Latitude.ToString(), LocationValue.Longitude.ToString());

              SaveAd();
            }
            else
            {
              // With GPS switched off, nothing is saved. The user has to enable it and tap save
              // again.
              Toast toast = Toast.MakeText(this, Resource.String.WrongGPS, ToastLength.Short);
              toast.SetGravity(GravityFlags.CenterVertical, 0, 0);
              toast.Show();
            }
          }
        }
        else
        {
          // This screen is not finished here, so returning from confirmation lands back on the
          // filled form.
          Intent intent = new Intent(this, typeof(ConfirmAccount));
          intent.PutExtra("LngID", LngID);
          intent.PutExtra("ProfileID", ProfileID);
          StartActivity(intent);
        }
      }
      catch (Exception ex) { AlertDialog("FailedSave"); }
    }
    /// <summary>
    /// Checks the title and then the description, stopping at the first one that is empty after
    /// trimming. That field gets focus and its message appears in a toast. The insert starts only
    /// when both fields have text, and both values are sent trimmed. The call is asynchronous, so
    /// the outcome is handled in ws_InsertAdCompleted.
    /// </summary>
    private void SaveAd()
    {
      try
      {
        Button btnCategory = FindViewById<Button>(Resource.Id.btnCategory);
        Button btnSubCategory = FindViewById<Button>(Resource.Id.btnSubCategory);
        EditText etxTitle = FindViewById<EditText>(Resource.Id.etxTitle);
        EditText etxDescription = FindViewById<EditText>(Resource.Id.etxDescription);

        string Msg = "";
        bool DoInsert = false;
        if (etxTitle.Text.Trim().Length == 0)
        {
          etxTitle.RequestFocus();
          Msg = Resources.GetString(Resource.String.AlertType_MsgNoElem1);
        }
        else if (etxDescription.Text.Trim().Length == 0)
        {
          etxDescription.RequestFocus();
          Msg = Resources.GetString(Resource.String.AlertType_MsgNoElem2);
        }
        else
        {
          DoInsert = true;
        }
        if (DoInsert)
        {
          WSDB ws = new WSDB();
          // A new WSDB is created for each save, and its handler is attached before the
          // asynchronous call starts.
          ws.InsertAdCompleted += ws_InsertAdCompleted;
          ws.InsertAdAsync(Resources.GetString(Resource.String.ws_Username), Resources.GetString(Resource.String.ws_Password), LngID, ProfileID, CategoryID, SubCategoryID, etxTitle.Text.Trim(), etxDescription.Text.Trim());
        }
        else
        {
          if (Msg.Length != 0)
          {
            Toast toast = Toast.MakeText(this, Msg, ToastLength.Long);
            toast.SetGravity(GravityFlags.CenterVertical, 0, 0);
            toast.Show();
          }
        }
      }
      catch (Exception ex) { }
    }
    /// <summary>
    /// SuccessSave is shown when exactly one row was affected and the return value is positive. Any
    /// other affected count, or an exception while reading the result, shows FailedSave.
    /// </summary>
    private void ws_InsertAdCompleted(object sender, InsertAdCompletedEventArgs e)
    {
      try
      {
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
      catch (Exception ex) { AlertDialog("FailedSave"); }
    }
    /// <summary>
    /// Inflates the shared dialog layout and gives every text view and button the regular font.
    /// Each branch sets Visible only on the buttons it uses and wires their clicks. Touching
    /// outside does not close the dialog. An AlertType that matches no branch shows the layout with
    /// only its default content.
    /// </summary>
    public void AlertDialog(string AlertType)
    {
      try
      {
        View layout = LayoutInflater.Inflate(Resource.Layout.AlertDialog, null);

        // Create() returns the dialog itself, so the button lambdas can close it with
        // builder.Dismiss().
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
        if (AlertType == "ConfirmCancel")
        {
          txtTitle.Text = Resources.GetString(Resource.String.AlertType_Information);
          txtMessage.Text = Resources.GetString(Resource.String.AlertType_ConfirmMsgCancelAd);
          btnPositive.Visibility = ViewStates.Visible;
          btnPositive.Text = Resources.GetString(Resource.String.AlertType_ConfirmYes);
          btnNegative.Visibility = ViewStates.Visible;
          btnNegative.Text = Resources.GetString(Resource.String.AlertType_ConfirmNo);
          // Yes ends the activity and discards what was typed; No only closes the dialog.
          btnPositive.Click += (s, e) =>
          {
            Finish();
          };
          btnNegative.Click += (s, e) =>
          {
            builder.Dismiss();
          };
        }
        else if (AlertType == "SuccessSave")
        {
          txtTitle.Text = Resources.GetString(Resource.String.AlertType_Information);
          txtMessage.Text = Resources.GetString(Resource.String.InsertAd);
          btnNeutral.Visibility = ViewStates.Visible;
          btnNeutral.Text = Resources.GetString(Resource.String.AlertType_OK);
          btnNeutral.Click += (s, e) =>
          {
            // OK opens the profile's ad list with the extra DMLType set to "1". This screen is
            // then finished, so back does not return to the submitted form.
            Intent intent = new Intent(this, typeof(ProfileAds));
            intent.PutExtra("LngID", LngID);
            intent.PutExtra("ProfileID", ProfileID);
            intent.PutExtra("DMLType", "1");
            StartActivity(intent);
            Finish();
          };
        }
        else if (AlertType == "FailedSave")
        {
          txtTitle.Text = Resources.GetString(Resource.String.AlertType_Information);
          txtMessage.Text = Resources.GetString(Resource.String.InsertAdFail);
          btnPositive.Visibility = ViewStates.Visible;
          btnPositive.Text = Resources.GetString(Resource.String.AlertType_Yes);
          // After a failure, yes ends the screen, while no keeps the form with its text so the
          // user can retry.
          btnPositive.Click += (s, e) =>
          {
            Finish();
          };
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
  }
}
