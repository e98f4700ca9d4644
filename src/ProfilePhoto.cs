/*
 * Declares a portrait-only activity that passes the ProfilePhoto layout to the TitledScreen base
 * constructor and adds nothing else.
 */
using Android.App;
using Android.Content.PM;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Icon = "@drawable/icon", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProfilePhoto : TitledScreen
    {
        public ProfilePhoto() : base(Resource.Layout.ProfilePhoto) { }
    }
}
