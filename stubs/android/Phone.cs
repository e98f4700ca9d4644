// Stand-in for the phone: the UI loop, the activity stack, resources of the app, and the API that the phone host and the tests drive.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.Host
{
    // The single-threaded UI loop: runs posted work on the thread that calls RunUntilIdle and counts
    // outstanding operations (web service calls, async void handlers).
    public sealed class UiLoop : SynchronizationContext
    {
        readonly Queue<KeyValuePair<SendOrPostCallback, object>> queue = new Queue<KeyValuePair<SendOrPostCallback, object>>();
        readonly AutoResetEvent signal = new AutoResetEvent(false);
        int operations;
        Thread runner;

        public int Operations => Volatile.Read(ref operations);
        public int Pending { get { lock (queue) return queue.Count; } }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            signal.Set();
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (runner == null || runner == Thread.CurrentThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } }, null);
                done.Wait();
                if (error != null) throw error;
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() { Interlocked.Decrement(ref operations); signal.Set(); }
        public override SynchronizationContext CreateCopy() => this;

        // Runs until the queue is empty and no operation is outstanding; false when the time ran out.
        // Exceptions thrown by posted work are recorded in Phone.Errors.
        public bool RunUntilIdle(int timeoutMs)
        {
            // Posted work, new activities included, runs only while this method runs, unlike
            // Android's main thread, which keeps processing its queue.
            var clock = Stopwatch.StartNew();
            SetSynchronizationContext(this);
            runner = Thread.CurrentThread;
            try
            {
                while (clock.ElapsedMilliseconds < timeoutMs)
                {
                    KeyValuePair<SendOrPostCallback, object> work;
                    lock (queue)
                        work = queue.Count > 0 ? queue.Dequeue() : default(KeyValuePair<SendOrPostCallback, object>);
                    if (work.Key != null)
                    {
                        try { work.Key(work.Value); }
                        catch (Exception e) { Phone.Errors.Add(e); }
                        continue;
                    }
                    if (Operations <= 0) return true;
                    signal.WaitOne(50);
                }
                return false;
            }
            finally { runner = null; }
        }
    }

    public static class Phone
    {
        internal static readonly List<Activity> Stack = new List<Activity>();
        static string dataDir;
        static int toastsShown, errorsShown;

        public static Assembly App { get; private set; }
        public static UiLoop Loop { get; private set; } = new UiLoop();
        /// <summary>Toast texts in the order shown.</summary>
        public static List<string> Toasts { get; } = new List<string>();
        /// <summary>Exceptions that escaped app code run by the UI loop.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();
        public static IList<Activity> Activities => Stack.AsReadOnly();
        public static Activity Top => Stack.LastOrDefault();
        /// <summary>The open dialog of the top activity (the last shown), or null.</summary>
        public static AlertDialog Dialog => Top?.Dialogs.LastOrDefault();

        /// <summary>Folder of the shared preferences: set here, else ANDROID_DATA_DIR, else ~/.adsapp-phone.</summary>
        public static string DataDir
        {
            get => dataDir ?? Environment.GetEnvironmentVariable("ANDROID_DATA_DIR")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".adsapp-phone");
            set => dataDir = value;
        }

        public static void Load(string appPath) => Load(Assembly.LoadFrom(Path.GetFullPath(appPath)));

        /// <summary>Reads the app's Resource class and resource folder (next to the assembly), then Reset.</summary>
        public static void Load(Assembly app)
        {
            App = app;
            ResTable.Load(app);
            Reset();
        }

        /// <summary>Closes every activity, dialog and toast, drops pending work (a new loop), resets the locale to en-US.</summary>
        public static void Reset()
        {
            foreach (var a in Stack) a.Dialogs.Clear();
            Stack.Clear();
            Toasts.Clear();
            Errors.Clear();
            toastsShown = errorsShown = 0;
            Loop = new UiLoop();
            SynchronizationContext.SetSynchronizationContext(Loop);
            Java.Util.Locale.Default = new Java.Util.Locale("en", "US");
            ResTable.Language = "en";
        }

        public static Type MainActivity =>
            App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        public static Type ActivityType(string name) =>
            App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No activity " + name);

        /// <summary>Posts the start of an activity with string extras (as `am start`); run the loop to create it.</summary>
        public static void Start(Type activity, IDictionary<string, string> extras = null)
        {
            var intent = new Intent(Application.Context, activity);
            if (extras != null) foreach (var kv in extras) intent.PutExtra(kv.Key, kv.Value);
            Ui();
            Application.Context.StartActivity(intent);
        }

        public static void Start(string activity, IDictionary<string, string> extras = null) => Start(ActivityType(activity), extras);

        internal static void Launch(Intent intent)
        {
            var a = (Activity)Activator.CreateInstance(intent.Target);
            a.Intent = intent;
            Stack.Add(a);
            // Only OnCreate is called; OnStart, OnResume and the other lifecycle callbacks that
            // Android calls after it never run in this stub.
            a.Create();
        }

        public static bool RunUntilIdle(int timeoutMs = 20000) => Loop.RunUntilIdle(timeoutMs);

        /// <summary>The int of an id name in the app's Resource.Id.</summary>
        public static int Id(string name) => ResTable.IdOf(name);

        /// <summary>A view by id name: in the open dialog first, then in the top activity; null if none.</summary>
        public static View Find(string id) =>
            Dialog?.FindViewById(Id(id)) ?? Top?.FindViewById(Id(id));

        public static T Find<T>(string id) where T : View => (T)Find(id);

        public static string Text(string id) => (Find(id) as TextView)?.Text;

        // A view the user can touch: in the open dialog if there is one, shown and enabled.
        static View Touchable(string id)
        {
            Ui();
            var d = Dialog;
            var v = d != null ? d.FindViewById(Id(id)) : Top?.FindViewById(Id(id));
            if (v == null) throw new InvalidOperationException("No view " + id + (d != null ? " in the open dialog" : " on the screen"));
            if (!v.Shown) throw new InvalidOperationException(id + " is not visible");
            if (!v.Enabled) throw new InvalidOperationException(id + " is disabled");
            return v;
        }

        public static void Click(string id) => Touchable(id).PerformClick();

        public static void TypeText(string id, string text)
        {
            if (!(Touchable(id) is EditText e)) throw new InvalidOperationException(id + " is not a text field");
            e.Text = text;
        }

        /// <summary>Picks a spinner position (ItemSelected follows from the loop).</summary>
        public static void Select(string id, int position)
        {
            if (!(Touchable(id) is Spinner s)) throw new InvalidOperationException(id + " is not a spinner");
            if (position < 0 || position >= s.Count) throw new ArgumentOutOfRangeException(nameof(position), id + " has " + s.Count + " items");
            s.SetSelection(position);
        }

        /// <summary>Taps an item of a grid or list.</summary>
        public static void Item(string id, int position)
        {
            if (!(Touchable(id) is AdapterView a) || a is Spinner) throw new InvalidOperationException(id + " is not a grid or list");
            if (position < 0 || position >= a.Count) throw new ArgumentOutOfRangeException(nameof(position), id + " has " + a.Count + " items");
            a.ClickItem(position);
        }

        /// <summary>The back key: closes the open dialog, else OnBackPressed of the top activity.</summary>
        public static void Back()
        {
            Ui();
            var d = Dialog;
            if (d != null) d.Dismiss(); else Top?.OnBackPressed();
        }

        static void Ui() => SynchronizationContext.SetSynchronizationContext(Loop);

        /// <summary>Errors recorded since the last call.</summary>
        public static IList<Exception> NewErrors()
        {
            var e = Errors.Skip(errorsShown).ToList();
            errorsShown = Errors.Count;
            return e;
        }

        /// <summary>The top screen as text: activity name, shown views with ids, the open dialog, toasts new since the last call.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            var a = Top;
            sb.AppendLine("== " + (a == null ? "(no activity)" : a.GetType().Name));
            if (a != null) Dump(a.ContentView, sb, "  ");
            var d = Dialog;
            if (d != null) { sb.AppendLine("  -- dialog"); Dump(d.Content, sb, "    "); }
            for (; toastsShown < Toasts.Count; toastsShown++) sb.AppendLine("  toast: " + Q(Toasts[toastsShown]));
            return sb.ToString();
        }

        static string Q(string s) => "\"" + (s ?? "").Replace("\r", "").Replace("\n", "\\n") + "\"";

        static void Dump(View v, StringBuilder sb, string indent)
        {
            if (v == null || v.Visibility != ViewStates.Visible) return;
            if (v.IdName != null) sb.Append(indent).Append(v.IdName).Append(' ').Append(v.GetType().Name).AppendLine(Describe(v));
            if (v is AdapterView av)
            {
                if (!(av is Spinner))
                    for (int i = 0; i < av.Count; i++) sb.Append(indent).Append("  ").Append(i).Append(": ").AppendLine(ItemText(av, i));
            }
            else if (v is ViewGroup g) foreach (var c in g.Children) Dump(c, sb, indent);
        }

        static string Describe(View v)
        {
            var s = "";
            if (v is TextView t) s += " " + Q(t.Text) + (t.Text == "" && t.Hint != null ? " (hint " + Q(t.Hint) + ")" : "");
            if (v is CompoundButton c) s += c.Checked ? " [x]" : " [ ]";
            if (v is Spinner sp)
            {
                s += " [" + sp.SelectedItemPosition + "]";
                for (int i = 0; i < sp.Count; i++) s += (i == 0 ? " " : " | ") + (i == sp.SelectedItemPosition ? "*" : "") + sp.GetItemAtPosition(i);
            }
            if (v is WebView w) s += " " + Q(w.Data);
            if (!v.Enabled) s += " (disabled)";
            return s;
        }

        // The texts of the views the adapter makes for one item.
        static string ItemText(AdapterView av, int i)
        {
            try
            {
                var texts = new List<string>();
                void Walk(View x)
                {
                    if (x.Visibility != ViewStates.Visible) return;
                    if (x is TextView t) texts.Add(Q(t.Text));
                    if (x is ViewGroup g) foreach (var c in g.Children) Walk(c);
                }
                Walk(av.Adapter.GetView(i, null, av));
                return string.Join(" ", texts);
            }
            catch (Exception e) { return "(error: " + e.Message + ")"; }
        }
    }

    // The app's resources: ids by reflection over its Resource class, files from the Resources folder next to it.
    static class ResTable
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<int, KeyValuePair<string, string>> byId = new Dictionary<int, KeyValuePair<string, string>>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<string, Dictionary<string, object>> values = new Dictionary<string, Dictionary<string, object>>();
        static string dir;
        internal static string AssetsDir = "Assets";
        internal static string Language = "en";

        internal static void Load(Assembly app)
        {
            var home = Path.GetDirectoryName(Path.GetFullPath(app.Location));
            dir = Path.Combine(home, "Resources");
            AssetsDir = Path.Combine(home, "Assets");
            byId.Clear(); ids.Clear(); values.Clear();
            var r = app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null && t.GetNestedType("Id") != null)
                ?? throw new InvalidOperationException("No Resource class in " + app.GetName().Name);
            foreach (var kind in r.GetNestedTypes())
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    int v = (int)f.GetValue(null);
                    byId[v] = new KeyValuePair<string, string>(kind.Name, f.Name);
                    if (kind.Name == "Id") ids[f.Name] = v;
                }
        }

        internal static int IdOf(string name)
        {
            // A name missing from Resource.Id gets a new number counted up from 0x7e000000 instead
            // of failing, unlike Android's GetIdentifier, which returns 0 for an unknown name.
            if (!ids.TryGetValue(name, out var v)) ids[name] = v = 0x7e000000 + ids.Count;
            return v;
        }

        /// <summary>
        /// A missing id, or one of the wrong kind, throws InvalidOperationException here, where
        /// Android throws Resources.NotFoundException.
        /// </summary>
        static string Name(int id, string kind) =>
            byId.TryGetValue(id, out var k) && (kind == null || k.Key == kind) ? k.Value
            : throw new InvalidOperationException("Resource ID #0x" + id.ToString("x") + " is not a " + (kind ?? "resource"));

        static Dictionary<string, object> Values(string folder)
        {
            if (values.TryGetValue(folder, out var map)) return map;
            map = values[folder] = new Dictionary<string, object>();
            var d = Path.Combine(dir, folder);
            if (Directory.Exists(d))
                foreach (var file in Directory.GetFiles(d, "*.xml"))
                    foreach (var e in XDocument.Load(file).Root.Elements())
                    {
                        var n = (string)e.Attribute("name");
                        if (n == null) continue;
                        // Only string and string-array entries are read; other value kinds such as
                        // colors or dimensions, which Android supports, are skipped in this stub.
                        if (e.Name.LocalName == "string") map[n] = Unescape(e.Value);
                        else if (e.Name.LocalName == "string-array") map[n] = e.Elements("item").Select(i => Unescape(i.Value)).ToArray();
                    }
            return map;
        }

        static object Value(string name)
        {
            // Only values-<language>, then values, are searched here; Android also chooses folders
            // by region and other qualifiers.
            foreach (var folder in new[] { "values-" + Language, "values" })
                if (Values(folder).TryGetValue(name, out var v)) return v;
            throw new InvalidOperationException("No string resource " + name);
        }

        // Android's rules: quoted text kept, else white space collapsed; backslash escapes.
        static string Unescape(string s)
        {
            s = s.Trim();
            // Quotes are removed only when they enclose the whole text, whereas Android drops
            // unescaped double quotes anywhere in a string and keeps the white space between them.
            if (s.Length > 1 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            else s = Regex.Replace(s, @"\s+", " ");
            return Regex.Replace(s, @"\\(u[0-9a-fA-F]{4}|.)", m =>
            {
                var c = m.Groups[1].Value;
                return c == "n" ? "\n" : c == "t" ? "\t" : c.Length == 5 ? ((char)Convert.ToInt32(c.Substring(1), 16)).ToString() : c;
            });
        }

        internal static string Text(string s) => s != null && s.StartsWith("@string/") ? Str(s.Substring(8)) : s;
        internal static string Str(string name) => Text((string)Value(name));
        internal static string Str(int id) => Str(Name(id, "String"));
        internal static string[] Array(int id) => ((string[])Value(Name(id, "Array"))).Select(Text).ToArray();

        internal static View Inflate(int id)
        {
            Name(id, null);
            var k = byId[id];
            return Inflate(k.Key.ToLowerInvariant(), k.Value);
        }

        // layout/<Name>.axml or drawable/<Name>.xml, the name's case ignored as aapt does.
        static View Inflate(string folder, string name)
        {
            var d = Path.Combine(dir, folder);
            var file = Directory.Exists(d)
                ? Directory.GetFiles(d).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase) && f.EndsWith("ml"))
                : null;
            if (file == null) throw new InvalidOperationException("No resource file " + folder + "/" + name);
            return Build(XDocument.Load(file).Root, null);
        }

        static View Build(XElement e, ViewGroup parent)
        {
            string At(string n) => (string)e.Attribute(A + n);
            var tag = e.Name.LocalName;
            // The package part of the tag is dropped, so a support or custom view class is matched
            // by its short name alone.
            tag = tag.Substring(tag.LastIndexOf('.') + 1);
            View v;
            if (tag == "include") v = Inflate("layout", ((string)e.Attribute("layout")).Split('/').Last());
            else switch (tag)
            {
                case "TextView": v = new TextView(); break;
                case "EditText": v = new EditText(); break;
                case "Button": v = new Button(); break;
                case "ImageButton": v = new ImageButton(); break;
                case "ImageView": v = new ImageView(); break;
                case "Spinner": v = new Spinner(); break;
                case "RadioGroup": v = new RadioGroup(); break;
                case "RadioButton": v = new RadioButton(); break;
                case "GridView": v = new GridView(); break;
                case "ListView": v = new ListView(); break;
                case "WebView": v = new WebView(); break;
                // Any other tag, layouts and custom views included, becomes a plain ViewGroup
                // here, whereas Android creates the named class and fails when it cannot.
                default: v = new ViewGroup(); break;
            }
            if (parent != null) { v.Parent = parent; parent.Children.Add(v); }
            // Only id, text, hint, visibility, enabled and checked are read from a layout in this
            // stub; every other attribute, sizes and images included, is ignored.
            var id = At("id");
            if (id != null) v.Id = IdOf(v.IdName = id.Substring(id.IndexOf('/') + 1));
            if (v is TextView t)
            {
                if (At("text") != null) t.Text = Text(At("text"));
                t.Hint = Text(At("hint"));
            }
            var vis = At("visibility");
            if (vis != null) v.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (At("enabled") == "false") v.Enabled = false;
            if (v is CompoundButton c && At("checked") == "true") c.Checked = true;
            if (v is ViewGroup g && tag != "include") foreach (var child in e.Elements()) Build(child, g);
            return v;
        }
    }
}
