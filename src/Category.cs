/*
 * Shows the categories returned by a WSDB GetCategoriesAsync call in a grid and opens SubCategory
 * for the one tapped. OnCreate starts the request. The completion handler copies each returned
 * item into lstCategories and binds that same list to HomeScreenAdapter, so a grid position
 * indexes the list directly in the click handler. The adapter draws each cell's name in the app
 * font and picks a bundled drawable from the category ID.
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
using System.Collections.Generic;
using System.Net;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Category : Activity
    {
        private string LngID;
        private string ProfileID;
        /// <summary>
        /// Backing list shared by the adapter and the click handler. It is only ever appended to,
        /// so items accumulate if the completion event fires more than once.
        /// </summary>
        private List<DT_Categories> lstCategories = new List<DT_Categories>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");

                SetContentView(Resource.Layout.Category);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                ImageButton imbToolBarSearch = FindViewById<ImageButton>(Resource.Id.imbToolBarSearch);
                TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);

                Typeface Font = Typeface.CreateFromAsset(Assets, Resources.GetString(Resource.String.NormalFontStyle));
                txtTitle.SetTypeface(Font, TypefaceStyle.Normal);

                imbToolBarBack.Click += imbToolBarBack_Click;

                // The request passes the WSUser and WSPassword resources, the literal "16", the
                // language ID and "0". The grid stays empty until the completion handler runs.
                var ws = new Welnetec.Droid.DT.WSDB();
                ws.GetCategoriesAsync(Resources.GetString(Resource.String.WSUser), Resources.GetString(Resource.String.WSPassword), "16", LngID, "0");
                ws.GetCategoriesCompleted += Ws_GetCategoriesCompleted;
            }
            catch { }
        }

        #region Events

        void imbToolBarBack_Click(object sender, System.EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Turns each DT.DT_Categories result into a DT_Categories built from its CategoryID, Name
        /// and File, then binds the grid. A failure anywhere, including a null result hitting the
        /// foreach, shows the MsgError toast instead.
        /// </summary>
        private void Ws_GetCategoriesCompleted(object sender, Welnetec.Droid.DT.GetCategoriesCompletedEventArgs e)
        {
            try
            {
                GridView grvCategory = FindViewById<GridView>(Resource.Id.grvCategory);

                foreach (Welnetec.Droid.DT.DT_Categories i in e.Result)
                {
                    lstCategories.Add(new DT_Categories(i.CategoryID, i.Name, i.File));
                }
                grvCategory.Adapter = new HomeScreenAdapter(this, lstCategories);
                grvCategory.ItemClick += grvCategory_ItemClick;

            }
            catch
            {
                Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show();
            }

        }

        /// <summary>
        /// Looks up the tapped category by its position and passes its ID and name, with the
        /// language and profile IDs, to SubCategory. It then finishes this screen, which removes
        /// the grid from the back stack.
        /// </summary>
        private void grvCategory_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var Current = lstCategories[e.Position];

                Intent newIntent = new Intent(this, typeof(SubCategory));
                newIntent.PutExtra("LngID", LngID);
                newIntent.PutExtra("ProfileID", ProfileID);
                newIntent.PutExtra("CategoryID", Current.CategoryID);
                newIntent.PutExtra("CategoryName", Current.Name);
                StartActivity(newIntent);
                Finish();
            }
            catch { }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Downloads the whole response synchronously with WebClient and decodes it into a Bitmap.
        /// It returns null when the download is empty, cannot be decoded, or throws.
        /// </summary>
        private static Android.Graphics.Bitmap GetImageBitmapFromUrl(string url)
        {
            Android.Graphics.Bitmap imageBitmap = null;

            try
            {
                using (var webClient = new WebClient())
                {
                    var imageBytes = webClient.DownloadData(url);
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }
            catch { }

            return imageBitmap;
        }
        #endregion
       
        #region Adapter
        /// <summary>
        /// Holds the caller's list by reference rather than a copy, so it reads whatever
        /// lstCategories contains at draw time.
        /// </summary>
        private class HomeScreenAdapter : BaseAdapter<DT_Categories>
        {

            List<DT_Categories> items;
            Activity context;

            public HomeScreenAdapter(Activity context, List<DT_Categories> items)
            {
                this.context = context;
                this.items = items;
            }

            /// <summary>
            /// The row ID is simply the position, so IDs change if the list order changes.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override DT_Categories this[int position]
            {
                get { return items[position]; }
            }

            public override int Count
            {
                get { return items.Count; }
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var item = items[position];

                View view = convertView;
                // Reuses the recycled view when the grid supplies one and inflates
                // CategoryGridStyle only otherwise. Each call creates a new Typeface from the
                // asset.
                if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.CategoryGridStyle, null);

                TextView CategoryName = view.FindViewById<TextView>(Resource.Id.CategoryName);

                Typeface Font = Typeface.CreateFromAsset(context.Assets, context.Resources.GetString(Resource.String.NormalFontStyle));
                CategoryName.SetTypeface(Font, TypefaceStyle.Normal);

                CategoryName.Text = item.Name;


                ImageView CategoryImage = view.FindViewById<ImageView>(Resource.Id.CategoryImage);

                // Maps category IDs "1" to "10" to the Category1 to Category10 drawables; for
                // example, ID "4" shows Category4. Any other ID sets no image, so a recycled view
                // keeps the image it showed before.
                switch (item.CategoryID)
                {
                    case "1": CategoryImage.SetImageResource(Resource.Drawable.Category1); break;
                    case "2": CategoryImage.SetImageResource(Resource.Drawable.Category2); break;
                    case "3": CategoryImage.SetImageResource(Resource.Drawable.Category3); break;
                    case "4": CategoryImage.SetImageResource(Resource.Drawable.Category4); break;
                    case "5": CategoryImage.SetImageResource(Resource.Drawable.Category5); break;
                    case "6": CategoryImage.SetImageResource(Resource.Drawable.Category6); break;
                    case "7": CategoryImage.SetImageResource(Resource.Drawable.Category7); break;
                    case "8": CategoryImage.SetImageResource(Resource.Drawable.Category8); break;
                    case "9": CategoryImage.SetImageResource(Resource.Drawable.Category9); break;
                    case "10": CategoryImage.SetImageResource(Resource.Drawable.Category10); break;
                }

                return view;
            }
        }
        #endregion
    }
}
