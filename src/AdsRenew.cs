/*
 * Lets the user extend an ad by picking a pack radio button, then sends the ad ID and the matching
 * number of days to a WSDB renewal call. OnCreate reads the language, profile and ad IDs from the
 * starting intent and wires the toolbar buttons. The save handler turns the checked button into
 * Days, and the completion handler shows a result dialog. AlertDialog builds every popup from one
 * shared layout; its confirm-cancel and success branches clear the task and reopen
 * SearchAdsLevel1, Options and ProfileAds with the stored IDs.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Provider;
using Android.Media;
using System.IO;
using Android.Runtime;
using Android.Graphics;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdsRenew : Activity
    {
       private string LngID;
       private string ProfileID;
       /// <summary>
       /// ID of the ad being renewed. It is sent to RenewAdAsync and compared with the value the
       /// server returns to confirm success.
       /// </summary>
       private string AdID;
       /// <summary>
       /// Renewal length chosen at save time. The success message also shows it, so it must be set
       /// before RenewAdAsync completes. It stays 0 until a save maps a pack text to a day count.
       /// </summary>
       private int Days;

       /// <summary>
       /// Reads the intent extras before inflating the layout. It applies the font asset named by
       /// the NormalFontStyle string to the title and the three pack buttons, then attaches the
       /// cancel and save handlers. An exception stops setup at that point, so handlers after the
       /// failing line are never attached.
       /// </summary>
       protected override void OnCreate(Bundle savedInstanceState)
       {
           try
           {
               base.OnCreate(savedInstanceState);
               LngID = Intent.GetStringExtra("LngID");
               ProfileID = Intent.GetStringExtra("ProfileID");
               AdID = Intent.GetStringExtra("AdID");

               SetContentView(Resource.Layout.AdsRenew);

               Typeface Font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.NormalFontStyle));
               ImageButton imbToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
               TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
               ImageButton imbToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);
               RadioButton rdbPack1 = FindViewById<RadioButton>(Resource.Id.rdbPack1);
               RadioButton rdbPack2 = FindViewById<RadioButton>(Resource.Id.rdbPack2);
               RadioButton rdbPack3 = FindViewById<RadioButton>(Resource.Id.rdbPack3);
               txtTitle.SetTypeface(Font, TypefaceStyle.Normal);
               rdbPack1.SetTypeface(Font, TypefaceStyle.Normal);
               rdbPack2.SetTypeface(Font, TypefaceStyle.Normal);
               rdbPack3.SetTypeface(Font, TypefaceStyle.Normal);

               imbToolBarCancel.Click += imbToolBarCancel_Click;
               imbToolBarSave.Click += imbToolBarSave_Click;
           }
           catch { }
       }

       /// <summary>
       /// Back does not close the screen directly; it asks for confirmation through the same
       /// ConfirmCancel dialog as the cancel button.
       /// </summary>
       public override void OnBackPressed()
       {
           AlertDialog("ConfirmCancel");
       }

       #region Events
       void imbToolBarCancel_Click(object sender, EventArgs e)
       {
           AlertDialog("ConfirmCancel");
       }

       /// <summary>
       /// Checks that a pack is chosen, then starts the asynchronous renewal. The result arrives
       /// later in ws_RenewAdCompleted, so nothing here reports success.
       /// </summary>
       void imbToolBarSave_Click(object sender, EventArgs e)
       {
           try
           {
               RadioGroup rgrPack = FindViewById<RadioGroup>(Resource.Id.rgrPack);
               RadioButton rdbPack = FindViewById<RadioButton>(rgrPack.CheckedRadioButtonId);

               string Msg = "";
               bool ValidationFlag = false;
               // CheckedRadioButtonId is -1 when nothing in the group is checked. In that case the
               // group gets focus and a long toast shows the RequiredPackRenew text.
               if (rgrPack.CheckedRadioButtonId == -1)
               {
                   rgrPack.RequestFocus();
                   Msg = Resources.GetString(Resource.String.RequiredPackRenew);
               }
               else
               {
                   ValidationFlag = true;
               }
               if (ValidationFlag)
               {
                   // Days comes from comparing the button's visible text with the Pack1 to Pack5
                   // string resources, so a label must match its resource exactly. For example,
                   // text equal to Pack2 gives Days = 60 and the call sends "60". Text matching
                   // none of them leaves Days unchanged.
                   if (rdbPack.Text == Resources.GetString(Resource.String.Pack1))
                   { Days = 30; }
                   else if (rdbPack.Text == Resources.GetString(Resource.String.Pack2))
                   { Days = 60; }
                   else if (rdbPack.Text == Resources.GetString(Resource.String.Pack3))
                   { Days = 90; }
                   else if (rdbPack.Text == Resources.GetString(Resource.String.Pack4))
                   { Days = 180; }
                   else if (rdbPack.Text == Resources.GetString(Resource.String.Pack5))
                   { Days = 360; }

                   // Every save creates a new WSDB instance. The completion handler is attached
                   // before the async call starts.
                   var ws = new Welnetec.Droid.DT.WSDB();

                   ws.RenewAdCompleted += ws_RenewAdCompleted;
                   ws.RenewAdAsync(Resources.GetString(Resource.String.WSUser), Resources.GetString(Resource.String.WSPassword)
                                  , AdID, Days.ToString());

               }
               else
               {
                   if (Msg.Length > 0)
                   { Toast.MakeText(this, Msg, ToastLength.Long).Show(); }
               }
           }
           catch { }
       }

       #endregion

       #region WS Events

       /// <summary>
       /// Counts the renewal as a success only when exactly one row is reported affected and the
       /// returned value equals AdID. With one affected row but a different value, no dialog
       /// appears. Any other count, or an exception while reading the result, shows FaildSave.
       /// </summary>
       void ws_RenewAdCompleted(object sender, Welnetec.Droid.DT.RenewAdCompletedEventArgs e)
       {
           try
           {
               var RetVal = e.Result;
               if (RetVal.ReturnAffected == 1)
               {
                   if (RetVal.ReturnValue.ToString() == AdID)
                   { AlertDialog("SuccessSave"); }
               }
               else
               { AlertDialog("FaildSave"); }

           }
           catch { AlertDialog("FaildSave"); }
       }

       #endregion

       #region Functions

       /// <summary>
       /// Builds a dialog from the DialogAlert layout and fills it according to AlertType:
       /// "ConfirmCancel", "SuccessSave" or "FaildSave". Each call inflates a fresh view, creates a
       /// new Typeface from the asset, and makes visible only the buttons its branch uses.
       /// </summary>
       public void AlertDialog(string AlertType)
       {
           try
           {
               var builder = new AlertDialog.Builder(this, Resource.Style.DialogTheme).Create();
               var ConfirmDialog = LayoutInflater.Inflate(Resource.Layout.DialogAlert, null);
               builder.SetView(ConfirmDialog);
               // Touching outside does not close the dialog, so the user has to press one of its
               // buttons.
               builder.SetCanceledOnTouchOutside(false);

               TextView txtHeadline = ConfirmDialog.FindViewById<TextView>(Resource.Id.txtDialogHeadLine);
               TextView txtMessage = ConfirmDialog.FindViewById<TextView>(Resource.Id.txtDialogMessage);
               Button btnPositive = ConfirmDialog.FindViewById<Button>(Resource.Id.btnPositiveButton);
               Button btnNegative = ConfirmDialog.FindViewById<Button>(Resource.Id.btnNegativeButton);
               Button btnNeutral = ConfirmDialog.FindViewById<Button>(Resource.Id.btnNeutralButton);
               Typeface Font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.NormalFontStyle));
               txtHeadline.SetTypeface(Font, TypefaceStyle.Normal);
               txtMessage.SetTypeface(Font, TypefaceStyle.Normal);
               btnPositive.SetTypeface(Font, TypefaceStyle.Normal);
               btnNegative.SetTypeface(Font, TypefaceStyle.Normal);
               btnNeutral.SetTypeface(Font, TypefaceStyle.Normal);

               if (AlertType == "ConfirmCancel")
               {
                   txtMessage.Text = Resources.GetString(Resource.String.ConfirmCancelOrder);
                   btnPositive.Visibility = ViewStates.Visible;
                   btnPositive.Text = Resources.GetString(Resource.String.PositiveResponse);
                   btnNeutral.Visibility = ViewStates.Visible;
                   btnNeutral.Text = Resources.GetString(Resource.String.NegativeResponse);
                   btnPositive.Click += (object s, EventArgs e) =>
                   {
                       // FinishAffinity finishes this activity and those below it with the same
                       // affinity. The three StartActivity calls then stack SearchAdsLevel1,
                       // Options and ProfileAds in that order, so ProfileAds is on top and the
                       // other two lie beneath it for back navigation.
                       FinishAffinity();
                       Intent SearchResultsActivity = new Intent(this, typeof(SearchAdsLevel1));
                       SearchResultsActivity.PutExtra("LngID", LngID);
                       SearchResultsActivity.PutExtra("ProfileID", ProfileID);
                       StartActivity(SearchResultsActivity);
                       Intent OptionsActivity = new Intent(this, typeof(Options));
                       OptionsActivity.PutExtra("LngID", LngID);
                       OptionsActivity.PutExtra("ProfileID", ProfileID);
                       StartActivity(OptionsActivity);
                       Intent newIntent = new Intent(this, typeof(ProfileAds));
                       newIntent.PutExtra("LngID", LngID);
                       newIntent.PutExtra("ProfileID", ProfileID);
                       newIntent.PutExtra("DMLType", "2");
                       StartActivity(newIntent);
                   };
                   // The neutral button answers no: it only dismisses the dialog and leaves the
                   // renewal screen open.
                   btnNeutral.Click += (object s, EventArgs e) =>
                   {
                       builder.Dismiss();
                   };
               }
               else if (AlertType == "SuccessSave")
               {
                   // The message places Days between two string resources. For example, with Days
                   // = 90 it reads the SuccessfulNumberOfDays text, then " (90) ", then the
                   // SuccessfulDays text.
                   txtMessage.Text = Resources.GetString(Resource.String.SuccessfulNumberOfDays) + " ("+ Days +") "+ Resources.GetString(Resource.String.SuccessfulDays) ;
                   btnNegative.Visibility = ViewStates.Visible;
                   btnNegative.Text = Resources.GetString(Resource.String.ButtonOk);
                   // Confirming success runs the same task reset and restart sequence as the
                   // confirm-cancel dialog.
                   btnNegative.Click += (object s, EventArgs e) =>
                   {
                       FinishAffinity();
                       Intent SearchResultsActivity = new Intent(this, typeof(SearchAdsLevel1));
                       SearchResultsActivity.PutExtra("LngID", LngID);
                       SearchResultsActivity.PutExtra("ProfileID", ProfileID);
                       StartActivity(SearchResultsActivity);
                       Intent OptionsActivity = new Intent(this, typeof(Options));
                       OptionsActivity.PutExtra("LngID", LngID);
                       OptionsActivity.PutExtra("ProfileID", ProfileID);
                       StartActivity(OptionsActivity);
                       Intent newIntent = new Intent(this, typeof(ProfileAds));
                       newIntent.PutExtra("LngID", LngID);
                       newIntent.PutExtra("ProfileID", ProfileID);
                       newIntent.PutExtra("DMLType", "2");
                       StartActivity(newIntent);
                   };
               }
               else if (AlertType == "FaildSave")
               {
                   txtMessage.Text = Resources.GetString(Resource.String.MsgError);
                   btnNegative.Visibility = ViewStates.Visible;
                   btnNegative.Text = Resources.GetString(Resource.String.ButtonOk);
                   // Failure only closes the dialog, so the user stays on this screen and can pick
                   // a pack and save again.
                   btnNegative.Click += (object s, EventArgs e) => builder.Dismiss();
               }

               builder.Show();

           }
           catch { }
       }

       #endregion
    }
}
