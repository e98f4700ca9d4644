// Stand-in for the Android platform: activities, dialogs, context, intents, preferences, resources, locale.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class Activity : Context
    {
        internal readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        internal View ContentView;
        public Intent Intent { get; set; }
        public Context BaseContext => this;
        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        internal void Create() => OnCreate(null);
        public void SetContentView(int layoutResID) => ContentView = ResTable.Inflate(layoutResID);
        public View FindViewById(int id) => ContentView?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        /// <summary>
        /// Does nothing in this stub; Android animates the change of activity with the two given
        /// resources.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public virtual void OnBackPressed() => Finish();

        public void Finish()
        {
            // Here the activity leaves the stack and its dialogs close at once, whereas Android
            // only requests the close and destroys the activity later.
            Phone.Stack.Remove(this);
            Dialogs.Clear();
            IsFinishing = true;
        }

        // One task, one affinity: every activity goes.
        public void FinishAffinity()
        {
            foreach (var a in Phone.Stack.ToList()) a.Finish();
            Finish();
        }
    }

    public class Application
    {
        Application() { }
        public static Context Context { get; } = new Context();
    }

    public class AlertDialog
    {
        readonly Context owner;
        internal View Content;
        AlertDialog(Context context) { owner = context; }

        public class Builder
        {
            readonly Context context;
            /// <summary>
            /// The theme id is ignored in this stub; Android styles the dialog with it.
            /// </summary>
            public Builder(Context context, int themeResId) { this.context = context; }
            public Builder(Context context) : this(context, 0) { }
            public AlertDialog Create() => new AlertDialog(context);
        }

        public bool IsShowing => owner is Activity a && a.Dialogs.Contains(this);
        public void SetView(View view) => Content = view;
        /// <summary>
        /// Ignored in this stub; on Android a true value lets a touch outside the dialog cancel it.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void Show() { if (owner is Activity a && !IsShowing) a.Dialogs.Add(this); }
        public void Dismiss() => (owner as Activity)?.Dialogs.Remove(this);
        public View FindViewById(int id) => Content?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
    }
}

namespace Android.Content
{
    public class Context
    {
        internal Context() { }
        public const string TelephonyService = "phone";
        public const string LocationService = "location";
        public Resources Resources => Android.Content.Res.Resources.Shared;
        public AssetManager Assets { get; } = new AssetManager();

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        public object GetSystemService(string name) =>
            name == TelephonyService ? new Android.Telephony.TelephonyManager()
            : name == LocationService ? (object)new Android.Locations.LocationManager() : null;

        // As on a phone, the new activity is created later, by the UI loop.
        public void StartActivity(Intent intent)
        {
            if (intent?.Target == null) throw new ArgumentException("The intent names no activity");
            Phone.Loop.Post(_ => Phone.Launch(intent), null);
        }
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public class Intent
    {
        internal readonly Type Target;
        internal readonly Dictionary<string, string> Extras = new Dictionary<string, string>();
        public Intent(Context packageContext, Type type) { Target = type; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public string GetStringExtra(string name) => Extras.TryGetValue(name, out var v) ? v : null;
    }

    public enum FileCreationMode { Private = 0 }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        bool Commit();
    }

    // One file per name under Phone.DataDir; read on every access, so it survives restarts.
    class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string name;
        readonly Dictionary<string, string> edits = new Dictionary<string, string>();
        public SharedPreferences(string name) { this.name = name; }
        string FilePath => Path.Combine(Phone.DataDir, "shared_prefs", name + ".xml");

        Dictionary<string, string> Read() => File.Exists(FilePath)
            ? XDocument.Load(FilePath).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
            : new Dictionary<string, string>();

        public string GetString(string key, string defValue) => Read().TryGetValue(key, out var v) ? v : defValue;
        public ISharedPreferencesEditor Edit() => new SharedPreferences(name);
        public ISharedPreferencesEditor PutString(string key, string value) { edits[key] = value; return this; }

        public bool Commit()
        {
            var map = Read();
            foreach (var kv in edits)
                if (kv.Value == null) map.Remove(kv.Key); else map[kv.Key] = kv.Value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            new XElement("map", map.Select(kv => new XElement("string", new XAttribute("name", kv.Key), kv.Value))).Save(FilePath);
            // Always true here, where a failed write throws instead; Android's Commit returns
            // false when writing fails.
            return true;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        internal static readonly Resources Shared = new Resources();
        Resources() { }
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public string GetString(int id) => ResTable.Str(id);
        public string[] GetStringArray(int id) => ResTable.Array(id);
        public void UpdateConfiguration(Configuration config, Android.Util.DisplayMetrics metrics)
        {
            // Only the locale's language is used here and the metrics are ignored, unlike Android,
            // which applies the whole configuration, country included.
            if (config?.Locale != null) ResTable.Language = config.Locale.Language;
        }
    }

    public class Configuration
    {
        public Java.Util.Locale Locale { get; set; }
    }

    public class AssetManager
    {
        internal AssetManager() { }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }
}

namespace Android.OS
{
    public class Bundle { }
}

namespace Android.Util
{
    public class DisplayMetrics { internal DisplayMetrics() { } }
}

namespace Java.Util
{
    public class Locale
    {
        /// <summary>
        /// The country is kept as given here, while Java's Locale upper-cases it.
        /// </summary>
        public Locale(string language, string country) { Language = (language ?? "").ToLowerInvariant(); Country = country ?? ""; }
        public string Language { get; }
        public string Country { get; }
        public static Locale Default { get; set; } = new Locale("en", "US");
        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
    }
}

// Namespaces the app imports without using anything from them (an internal type makes each exist in the assembly).
namespace Android.Animation { static class Placeholder { } }
namespace Android.Database { static class Placeholder { } }
namespace Android.Graphics.Drawables { static class Placeholder { } }
namespace Android.Media { static class Placeholder { } }
namespace Android.Provider { static class Placeholder { } }
namespace Android.Runtime { static class Placeholder { } }
namespace Android.Support.V4.View { static class Placeholder { } }
namespace Android.Support.V4.Widget { static class Placeholder { } }
namespace Android.Views.InputMethods { static class Placeholder { } }
namespace Java.IO { static class Placeholder { } }
namespace Java.Lang { static class Placeholder { } }
namespace Java.Net { static class Placeholder { } }
