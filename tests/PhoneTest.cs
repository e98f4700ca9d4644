// Base of the tests: per test a fresh web service stand-in on its own port, empty preferences and a reset phone.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.App;
using Android.Host;
using Welnetec.Droid;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class PhoneTest : IDisposable
{
    static int port = 20000 + Process.GetCurrentProcess().Id % 20000;
    protected readonly Wsdb.Server Server = new Wsdb.Server();
    readonly string dir = Path.Combine(Path.GetTempPath(), "adsapp-test-" + Guid.NewGuid().ToString("N"));

    protected PhoneTest()
    {
        Environment.SetEnvironmentVariable("WSDB_PORT", (++port).ToString());
        foreach (var v in new[] { "SIM_COUNTRY_ISO", "GPS_ENABLED", "GPS_POSITION" }) Environment.SetEnvironmentVariable(v, null);
        Server.Start(port);
        Phone.DataDir = dir;
        if (Phone.App == null) Phone.Load(typeof(MainActivity).Assembly); else Phone.Reset();
    }

    public void Dispose()
    {
        Server.Stop();
        Phone.Reset();
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    /// <summary>Points the app's web service calls from now on at a port where nothing listens.</summary>
    protected static void Offline() => Environment.SetEnvironmentVariable("WSDB_PORT", (++port).ToString());

    protected Wsdb.Data Data => Server.Service.Data;
    protected Wsdb.Profile Profile(string id) => Data.Profiles.Find(p => p.ID == id);

    /// <summary>Starts an activity with extras "Key=Value" and runs the app until idle.</summary>
    protected static void Start<T>(params string[] extras) where T : Activity
    {
        Phone.Start(typeof(T), extras.Select(e => e.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]));
        Run();
    }

    protected static void Run() => Assert.True(Phone.RunUntilIdle(), "the app did not come to rest");
    protected static void Type(string id, string text) { Phone.TypeText(id, text); Run(); }
    protected static void Click(string id) { Phone.Click(id); Run(); }
    protected static void Select(string id, int position) { Phone.Select(id, position); Run(); }
    protected static void Item(string id, int position) { Phone.Item(id, position); Run(); }
    protected static void Back() { Phone.Back(); Run(); }

    /// <summary>Stores a login as Login does (mobile, password, SIM country, optionally the language).</summary>
    protected static void StoreLogin(string mobile = "0791234567", string password = "pass123", string lngID = null)
    {
        Xamarin.Essentials.SecureStorage.SetAsync("Welnetec:Password", password).Wait();
        var e = Application.Context.GetSharedPreferences("WelnetecApp", 0).Edit();
        e.PutString("Welnetec:UserName", mobile).PutString("Welnetec:CountryISO", "jo");
        if (lngID != null) e.PutString("Welnetec:LngID", lngID);
        e.Commit();
    }

    protected static string Secret(string key) => Xamarin.Essentials.SecureStorage.GetAsync("Welnetec:" + key).Result;
    protected static string Pref(string key) => Application.Context.GetSharedPreferences("WelnetecApp", 0).GetString("Welnetec:" + key, null);
    protected static string S(int id) => Application.Context.Resources.GetString(id);
    protected static string Text(string id) => Phone.Text(id);
    protected static string TopName => Phone.Top?.GetType().Name;
    protected static string Extra(string key) => Phone.Top.Intent.GetStringExtra(key);
    protected static string LastToast => Phone.Toasts.LastOrDefault();
    protected static int Spinner(string id) => Phone.Find<Android.Widget.Spinner>(id).SelectedItemPosition;

    /// <summary>The message of the open dialog (each dialog layout names its message view differently), or null.</summary>
    protected static string Message => Phone.Dialog == null ? null
        : new[] { "message", "lblAlertMessage", "lblMessage", "tvwAlertMessage", "txtDialogMessage", "txtMsg" }
            .Select(id => (Phone.Dialog.FindViewById(Phone.Id(id)) as Android.Widget.TextView)?.Text).FirstOrDefault(t => !string.IsNullOrEmpty(t));

    /// <summary>The content of the screen's web view, as the phone shows it.</summary>
    protected static string WebPage => Phone.Screen().Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("webView WebView "));

    protected static void AssertTop<T>(string lngID = "1", string profileID = "1")
    {
        Assert.Equal(typeof(T).Name, TopName);
        Assert.Equal(lngID, Extra("LngID"));
        Assert.Equal(profileID, Extra("ProfileID"));
    }
}
