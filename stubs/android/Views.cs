// Stand-in for the Android platform: views, widgets, adapters, toasts, web view and graphics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Host;
using Android.Views;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { NoGravity = 0, Center = 17, CenterHorizontal = 1, CenterVertical = 16, Top = 48, Bottom = 80 }

    public class View
    {
        internal string IdName;
        public int Id { get; set; } = -1;
        public ViewGroup Parent { get; internal set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }
        /// <summary>
        /// Always true here; Android returns false when the view cannot take focus, for example
        /// when it is not focusable.
        /// </summary>
        public bool RequestFocus() => true;
        /// <summary>
        /// Does nothing here; Android repaints the view's background with the color.
        /// </summary>
        public void SetBackgroundColor(Color color) { }

        // NO_ID (-1) finds nothing, as on Android.
        public View FindViewById(int id) => id == -1 ? null : Find(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        internal virtual View Find(int id) => Id == id ? this : null;

        internal bool Shown => Visibility == ViewStates.Visible && (Parent == null || Parent.Shown);
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();
        internal override View Find(int id) => base.Find(id) ?? Children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
    }

    public class LayoutInflater
    {
        internal LayoutInflater() { }
        /// <summary>
        /// root is ignored here and the inflated view comes back unattached; Android adds the view
        /// to a non-null root and returns the root instead.
        /// </summary>
        public View Inflate(int resource, ViewGroup root) => ResTable.Inflate(resource);
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";
        internal string Hint;
        public string Text { get => text; set => text = value ?? ""; }
        /// <summary>
        /// Typeface and text color are ignored here; Android redraws the text with them.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) { }
        public void SetTextColor(Color color) { }
    }

    public class EditText : TextView { }
    public class Button : TextView { }

    public class CompoundButton : Button
    {
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                if (value && this is RadioButton && Parent is RadioGroup g)
                    foreach (var r in g.Children.OfType<RadioButton>()) if (r != this) r.isChecked = false;
            }
        }
        public override bool PerformClick()
        {
            Checked = this is RadioButton || !Checked;
            return base.PerformClick();
        }
    }

    public class RadioButton : CompoundButton { }

    public class RadioGroup : ViewGroup
    {
        public int CheckedRadioButtonId => Children.OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Id ?? -1;
    }

    public class ImageView : View
    {
        public void SetImageResource(int resId) { }
    }

    public class ImageButton : ImageView { }

    public class AdapterView : ViewGroup
    {
        BaseAdapter adapter;
        int selected = -1, notified = -1;
        bool pending;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        // A spinner selects position 0 when it gets a non-empty adapter; ItemSelected follows from the UI loop.
        public BaseAdapter Adapter
        {
            get => adapter;
            set { adapter = value; selected = notified = -1; if (this is Spinner && Count > 0) Select(0); }
        }
        public int Count => adapter?.Count ?? 0;
        /// <summary>
        /// Throws here when no adapter is set; Android returns null for a missing adapter or a
        /// negative position.
        /// </summary>
        public object GetItemAtPosition(int position) => adapter.ItemAt(position);
        public int SelectedItemPosition => selected;
        public object SelectedItem => selected < 0 ? null : GetItemAtPosition(selected);
        public void SetSelection(int position) { if (position >= 0 && position < Count) Select(position); }

        void Select(int position)
        {
            selected = position;
            if (pending) return;
            pending = true;
            Phone.Loop.Post(_ =>
            {
                pending = false;
                if (selected == notified || selected < 0) return;
                notified = selected;
                ItemSelected?.Invoke(this, new ItemSelectedEventArgs(selected));
            }, null);
        }

        internal void ClickItem(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));

        public class ItemClickEventArgs : EventArgs
        {
            /// <summary>
            /// Id is always the position here; Android passes the adapter's item ID for that
            /// position.
            /// </summary>
            public ItemClickEventArgs(int position) { Position = position; Id = position; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(int position) { Position = position; Id = position; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class Spinner : AdapterView
    {
        // Opens the drop-down list: nothing to do without a screen.
        public override bool PerformClick() => true;
    }

    public class GridView : AdapterView { }
    public class ListView : AdapterView { }

    public abstract class BaseAdapter
    {
        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        internal virtual object ItemAt(int position) => null;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        internal override object ItemAt(int position) => this[position];
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly List<object> items;
        readonly int resource;
        internal ArrayAdapter(int resource, IEnumerable<object> objects) { this.resource = resource; items = objects.ToList(); }
        public void SetDropDownViewResource(int resource) { }
        public override int Count => items.Count;
        public override long GetItemId(int position) => position;
        internal override object ItemAt(int position) => items[position];

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? ResTable.Inflate(resource);
            if (!(view is TextView text)) throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : base(textViewResourceId, objects.Cast<object>()) { }
        public T GetItem(int position) => (T)ItemAt(position);
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.Resources.GetString(resId));
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) { }
        /// <summary>
        /// Adds the text to Phone.Toasts instead of showing it; duration and gravity have no effect
        /// here.
        /// </summary>
        public void Show() => Phone.Toasts.Add(text);
    }
}

namespace Android.Webkit
{
    public class WebView : View
    {
        internal string Data;
        // As Android, which makes a data: URL of the arguments: base64 data is decoded (as UTF-8, the
        // charset the app names); other data is read as URL text, so '#' ends it and %xx is an escape.
        public void LoadData(string data, string mimeType, string encoding) => Data = encoding == "base64"
            ? System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(data)) : Uri.UnescapeDataString(data.Split('#')[0]);
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }

    public class Typeface
    {
        Typeface() { }
        // Fails like Android when the asset file is missing.
        public static Typeface CreateFromAsset(AssetManager mgr, string path)
        {
            if (path == null || !File.Exists(Path.Combine(ResTable.AssetsDir, path)))
                throw new FileNotFoundException("Font asset not found " + path);
            return new Typeface();
        }
    }

    public struct Color
    {
        internal readonly int Argb;
        public Color(int argb) { Argb = argb; }
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color White => new Color(-1);
    }

    public class Bitmap { internal Bitmap() { } }

    public static class BitmapFactory
    {
        /// <summary>
        /// Ignores the bytes and always gives a new Bitmap; Android returns null when the data
        /// cannot be decoded.
        /// </summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => new Bitmap();
    }
}
