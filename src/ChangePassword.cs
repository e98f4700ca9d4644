/*
 * Lets a profile change its password. The save handler checks the three fields in order and, when
 * all pass, sends the profile ID with the current and new passwords through
 * WSDB.ChangePasswordAsync. The reply arrives in ws_ChangePasswordCompleted, which picks a dialog
 * from the affected-row count and the returned value. Empty fields are reported with a toast at
 * the top of the screen. Format and mismatch problems, the server's rejection and success all use
 * AlertDialog, which builds each popup from the shared DialogAlert layout.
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
    public class ChangePassword : Activity
    {
       /// <summary>
       /// Read from the starting intent. ProfileID is sent with the change request and compared
       /// with the server's reply; LngID is only stored.
       /// </summary>
       private string LngID;
       private string ProfileID;

       /// <summary>
       /// Reads the intent extras, inflates the layout, applies the NormalFontStyle asset font to
       /// the title and the three password fields, and attaches the toolbar handlers. An exception
       /// stops setup at that point without any message.
       /// </summary>
       protected override void OnCreate(Bundle savedInstanceState)
       {
           try
           {
               base.OnCreate(savedInstanceState);
               LngID = Intent.GetStringExtra("LngID");
               ProfileID = Intent.GetStringExtra("ProfileID");
               SetContentView(Resource.Layout.ChangePassword);

               ImageButton imbToolBarCancel = FindViewById<ImageButton>(Resource.Id.imbToolBarCancel);
               TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
               ImageButton imbToolBarSave = FindViewById<ImageButton>(Resource.Id.imbToolBarSave);
               EditText txtCurrentPassword = FindViewById<EditText>(Resource.Id.txtCurrentPassword);
               EditText txtNewPassword = FindViewById<EditText>(Resource.Id.txtNewPassword);
               EditText txtRepeatNewPassword = FindViewById<EditText>(Resource.Id.txtRepeatNewPassword);
               Typeface Font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.NormalFontStyle));
               txtTitle.SetTypeface(Font, TypefaceStyle.Normal);
               txtCurrentPassword.SetTypeface(Font, TypefaceStyle.Normal);
               txtNewPassword.SetTypeface(Font, TypefaceStyle.Normal);
               txtRepeatNewPassword.SetTypeface(Font, TypefaceStyle.Normal);

               imbToolBarCancel.Click += imbToolBarCancel_Click;
               imbToolBarSave.Click += imbToolBarSave_Click;
           }
           catch { }
       }

       /// <summary>
       /// Back and the cancel button both close the screen at once, dropping any typed text without
       /// asking.
       /// </summary>
       public override void OnBackPressed()
       {
           Finish();
       }

       #region Events
       void imbToolBarCancel_Click(object sender, System.EventArgs e)
       {
           Finish();
       }

       /// <summary>
       /// Runs the checks in a fixed order, stops at the first failure and focuses that field:
       /// current filled, new filled, new accepted by DT_Validator.IsValidPassword, repeat filled,
       /// repeat equal to new. For example, a filled current field and an empty new field focus the
       /// new field and toast RequiredNewPassword; the repeat field is not examined.
       /// </summary>
       void imbToolBarSave_Click(object sender, EventArgs e)
       {
           try
           {
               EditText txtCurrentPassword = FindViewById<EditText>(Resource.Id.txtCurrentPassword);
               EditText txtNewPassword = FindViewById<EditText>(Resource.Id.txtNewPassword);
               EditText txtRepeatNewPassword = FindViewById<EditText>(Resource.Id.txtRepeatNewPassword);

               string Msg = "";
               bool ValidationFlag = false;
               if (txtCurrentPassword.Text.Length == 0)
               {
                   txtCurrentPassword.RequestFocus();
                   Msg = Resources.GetString(Resource.String.RequiredCurrentPassword);
               }
               else if (txtNewPassword.Text.Length == 0)
               {
                   txtNewPassword.RequestFocus();
                   Msg = Resources.GetString(Resource.String.RequiredNewPassword);
               }
               else if (!DT_Validator.IsValidPassword(txtNewPassword.Text))
               {
                   txtNewPassword.RequestFocus();
                   AlertDialog("InvalidPassword");
               }
               else if (txtRepeatNewPassword.Text.Length == 0)
               {
                   txtRepeatNewPassword.RequestFocus();
                   Msg = Resources.GetString(Resource.String.RequiredRepeatNewPassword);
               }
               else if (txtNewPassword.Text != txtRepeatNewPassword.Text)
               {
                   txtRepeatNewPassword.RequestFocus();
                   AlertDialog("WrongRepeatPassword");
               }
               else
               {
                   ValidationFlag = true;
               }
               if (ValidationFlag)
               {
                   // The handler is attached before the async call. The passwords sent are the
                   // field texts at the moment of saving.
                   var ws = new Welnetec.Droid.DT.WSDB();
                   ws.ChangePasswordCompleted += ws_ChangePasswordCompleted;
                   ws.ChangePasswordAsync(Resources.GetString(Resource.String.WSUser), Resources.GetString(Resource.String.WSPassword)
                                        , ProfileID, txtCurrentPassword.Text, txtNewPassword.Text);
               }
               else
               {
                   // Msg stays empty after the dialog-based failures, so only the empty-field
                   // checks reach this toast, which is placed at the top of the screen.
                   if (Msg.Length > 0)
                   {
                       Toast Toast = Toast.MakeText(this, Msg, ToastLength.Short);
                       Toast.SetGravity(GravityFlags.Top, 0, 0);
                       Toast.Show();
                   }
               }
           }
           catch { }
       }

       #endregion

       #region WS Events

       /// <summary>
       /// Success needs exactly one affected row and a returned value equal to ProfileID; one
       /// affected row with a different value shows nothing. Any other count is shown as a wrong
       /// current password. An exception while reading the result shows the MsgError toast.
       /// </summary>
       void ws_ChangePasswordCompleted(object sender, Welnetec.Droid.DT.ChangePasswordCompletedEventArgs e)
       {
           try
           {
               var RetVal = e.Result;
               if (RetVal.ReturnAffected == 1)
               {
                   if (RetVal.ReturnValue.ToString() == ProfileID)
                   {
                       AlertDialog("SuccessSave");
                   }
               }
               else
               {
                   AlertDialog("WrongCurrentPassword");
               }

           }
           catch { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Short).Show(); }
       }
       #endregion

       #region Functions

       /// <summary>
       /// Shows a dialog that touches outside cannot close. Its headline, message and visible
       /// buttons depend on AlertType: "InvalidPassword", "WrongRepeatPassword",
       /// "WrongCurrentPassword" or "SuccessSave". Each call inflates a fresh view, so click
       /// handlers never pile up on one button.
       /// </summary>
       public void AlertDialog(string AlertType)
       {
           try
           {
               var builder = new AlertDialog.Builder(this, Resource.Style.DialogTheme).Create();
               var ConfirmDialog = LayoutInflater.Inflate(Resource.Layout.DialogAlert, null);
               builder.SetView(ConfirmDialog);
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

               if (AlertType == "InvalidPassword")
               {
                   txtHeadline.Text = Resources.GetString(Resource.String.OtherError);
                   txtMessage.Text = Resources.GetString(Resource.String.InvalidPassword);
                   // Only the OK button is shown; it closes the dialog so the user can correct the
                   // new password.
                   btnNeutral.Visibility = ViewStates.Visible;
                   btnNeutral.Text = Resources.GetString(Resource.String.ButtonOk);
                   btnNeutral.Click += (object s, EventArgs e) =>
                   {
                       builder.Dismiss();
                   };
               }
               else if (AlertType == "WrongRepeatPassword")
               {
                   txtHeadline.Text = Resources.GetString(Resource.String.OtherError);
                   txtMessage.Text = Resources.GetString(Resource.String.WrongRepeatPassword);
                   // The positive button carries the cancel text and only dismisses the dialog.
                   // The neutral button carries the OK text and finishes the whole screen.
                   btnPositive.Visibility = ViewStates.Visible;
                   btnPositive.Text = Resources.GetString(Resource.String.DialogCancelButton);
                   btnNeutral.Visibility = ViewStates.Visible;
                   btnNeutral.Text = Resources.GetString(Resource.String.DialogOkButton);
                   btnPositive.Click += (object s, EventArgs e) =>
                   {
                       builder.Dismiss();
                   };
                   btnNeutral.Click += (object s, EventArgs e) =>
                   {
                       Finish();
                   };
               }
               else if (AlertType == "WrongCurrentPassword")
               {
                   // This uses the same button layout as the mismatch dialog: cancel keeps the
                   // screen open for another try, and OK closes it.
                   txtHeadline.Text = Resources.GetString(Resource.String.OtherError);
                   txtMessage.Text =  Resources.GetString(Resource.String.WrongCurrentPassword);
                   btnPositive.Visibility = ViewStates.Visible;
                   btnPositive.Text = Resources.GetString(Resource.String.DialogCancelButton);
                   btnNeutral.Visibility = ViewStates.Visible;
                   btnNeutral.Text = Resources.GetString(Resource.String.DialogOkButton);
                   btnPositive.Click += (object s, EventArgs e) =>
                   {
                       builder.Dismiss();
                   };
                   btnNeutral.Click += (object s, EventArgs e) =>
                   {
                       Finish();
                   };
               }
               else if (AlertType == "SuccessSave")
               {
                   txtHeadline.Text = Resources.GetString(Resource.String.AlertType_Information);
                   txtMessage.Text = Resources.GetString(Resource.String.SuccessfulChangePassword);
                   btnNegative.Visibility = ViewStates.Visible;
                   btnNegative.Text = Resources.GetString(Resource.String.ButtonOk);
                   // After a successful change, OK closes this screen.
                   btnNegative.Click += (object s, EventArgs e) =>
                   {
                       Finish();
                   };
               }

               builder.Show();

           }
           catch { }
       }

       #endregion
    }
}
