/*
 * Shows the sub-categories of the category named in the incoming intent and, on a tap, opens
 * InsertAd with both the category and the chosen sub-category. OnCreate reads the extras, titles
 * the screen with CategoryName and asks GetCategoriesAsync for the children of CategoryID. The
 * completion handler fills lstSubCategories and the list in the same order, and the click handler
 * indexes that list by row position before closing this screen.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Welnetec.Droid.DT;

namespace Welnetec.Droid
{
    [Activity(Label = "@string/ApplicationName", Theme = "@android:style/Theme.Holo.Light.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SubCategory : Activity
    {
        private string LngID;
        private string ProfileID;
        private string CategoryID;
        private string CategoryName;
        /// <summary>
        /// Written as DT.DT_Categories because, inside Welnetec.Droid, the bare name resolves to
        /// the screen-side class rather than the serializable one the service returns.
        /// </summary>
        private List<DT.DT_Categories> lstSubCategories = new List<DT.DT_Categories>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                LngID = Intent.GetStringExtra("LngID");
                ProfileID = Intent.GetStringExtra("ProfileID");
                CategoryID = Intent.GetStringExtra("CategoryID");
                CategoryName = Intent.GetStringExtra("CategoryName");

                SetContentView(Resource.Layout.SubCategory);

                ImageButton imbToolBarBack = FindViewById<ImageButton>(Resource.Id.imbToolBarBack);
                TextView txtTitle = FindViewById<TextView>(Resource.Id.txtTitle);
                txtTitle.Text = CategoryName;
                imbToolBarBack.Click += imbToolBarBack_Click;

                // The sub-categories are the categories whose parent is the chosen category.
                WSDB ws = new WSDB();
                ws.GetCategoriesCompleted += ws_GetCategoriesCompleted;
                // ParentID is the chosen CategoryID, and Top is the literal string "16". The reply
                // comes to ws_GetCategoriesCompleted.
                ws.GetCategoriesAsync(Resources.GetString(Resource.String.WSUser), Resources.GetString(Resource.String.WSPassword), "16", LngID, CategoryID);
            }
            catch (Exception ex) { }
        }
        private void ws_GetCategoriesCompleted(object sender, GetCategoriesCompletedEventArgs e)
        {
            try
            {
                ListView lvSubCategory = FindViewById<ListView>(Resource.Id.lvSubCategory);
                List<string> Names = new List<string>();
                // e.Result throws if the call failed or was cancelled, and that lands in the catch
                // that shows MsgError.
                foreach (DT.DT_Categories i in e.Result)
                {
                    lstSubCategories.Add(i);
                    Names.Add(i.Name);
                }
                lvSubCategory.Adapter = new ArrayAdapter<string>(this, Resource.Layout.SpinnerItem, Names);
                // Attached only after the rows are stored, so every tapped position has a matching
                // entry.
                lvSubCategory.ItemClick += lvSubCategory_ItemClick;
            }
            catch (Exception ex) { Toast.MakeText(this, Resources.GetString(Resource.String.MsgError), ToastLength.Long).Show(); }
        }
        private void lvSubCategory_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            try
            {
                var Current = lstSubCategories[e.Position];

                Intent intent = new Intent(this, typeof(InsertAd));
                intent.PutExtra("LngID", LngID);
                intent.PutExtra("ProfileID", ProfileID);
                intent.PutExtra("CategoryID", CategoryID);
                intent.PutExtra("CategoryName", CategoryName);
                // The child's own CategoryID travels as SubCategoryID, next to the parent's
                // CategoryID.
                intent.PutExtra("SubCategoryID", Current.CategoryID);
                intent.PutExtra("SubCategoryName", Current.Name);
                StartActivity(intent);
                // Finish drops this screen, so Back from InsertAd does not return here.
                Finish();
            }
            catch (Exception ex) { }
        }
        private void imbToolBarBack_Click(object sender, EventArgs e)
        {
            Finish();
        }
    }
}
