using System;
using Android.App;
using Android.OS;
using Android.Widget;

namespace Welnetec.Droid
{
    /// <summary>
    /// A screen that shows its layout with a title and a back button; Favorite, ProfilePhoto and
    /// ConfirmAccount, whose own behaviour no caller uses, are such screens.
    /// </summary>
    public abstract class TitledScreen : Activity
    {
        protected string LngID;
        protected string ProfileID;
        private readonly int LayoutID;

        protected TitledScreen(int LayoutID)
        {
            this.LayoutID = LayoutID;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");

                SetContentView(LayoutID);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                imbToolBarBack.Click += imbToolBarBack_Click;
            }
            catch (Exception ex) { }
        }
        private void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
