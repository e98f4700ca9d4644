// Jobs 1 (Launch) and 2 (Log in), and the rules they rest on.
using Android.Host;
using Welnetec.Droid;
using Xunit;

public class LoginTests : PhoneTest
{
    [Fact]
    public void LaunchWithStoredLoginOpensHome()
    {
        // With a stored login the launcher goes straight to home, and its toolbar shows "Home".
        StoreLogin();
        Start<MainActivity>();
        AssertTop<SearchAdsLevel1>();
        Assert.Equal("Home", Text("lblToolBarTitle"));
    }

    [Theory]
    [InlineData(null, null, "2")]         // no stored login: Welcome, in the default language
    [InlineData("0791234567", "wrong", "1")] // a stored login the service refuses: Welcome, in the stored language
    [InlineData("0791234567", "pass123", "1", true)] // the service can't be reached: Welcome
    public void LaunchWithoutAValidLoginOpensWelcome(string mobile, string password, string lngID, bool offline = false)
    {
        // When the mobile is null no login is stored, so the launcher has no stored language and
        // passes "2".
        if (mobile != null) StoreLogin(mobile, password, lngID);
        if (offline) Offline();
        Start<MainActivity>();
        Assert.Equal("Welcome", TopName);
        Assert.Equal(lngID, Extra("LngID"));
    }

    [Fact]
    public void LoginStoresTheCredentialsAndOpensHome()
    {
        Start<Welcome>("LngID=1");
        // Welcome's login button opens Login with the code box already showing "962".
        Click("btnLogin");
        Assert.Equal("Login", TopName);
        Assert.Equal("962", Text("etxCountryCode"));
        Type("etxMobile", "791234567");
        Type("etxPassword", "pass123");
        Click("btnLogin");
        AssertTop<SearchAdsLevel1>();
        // Logging in leaves home as the only activity, so Welcome and Login are gone beneath it.
        Assert.Single(Phone.Activities);
        // The user name is stored as typed, without a zero added. The password goes only to secure
        // storage, never to preferences, and the SIM country is stored as "jo".
        Assert.Equal("791234567", Pref("UserName"));
        Assert.Null(Pref("Password"));
        Assert.Equal("pass123", Secret("Password"));
        Assert.Equal("jo", Pref("CountryISO"));
    }

    [Theory]
    [InlineData("sa", 2, "966")] // the SIM's country
    [InlineData("us", 1, "962")] // a country the service does not know: Jordan
    public void LoginPreselectsTheSimCountry(string sim, int position, string code)
    {
        // SIM_COUNTRY_ISO sets the SIM's country for this test. "us" is not in the service's list,
        // so Login falls back to position 1.
        System.Environment.SetEnvironmentVariable("SIM_COUNTRY_ISO", sim);
        Start<Login>("LngID=1");
        Assert.Equal(position, Spinner("sCountryCode"));
        Assert.Equal(code, Text("etxCountryCode"));
    }

    [Fact]
    public void LoginValidatesCountryThenMobileThenPassword()
    {
        Start<Login>("LngID=1");
        // Each check runs only after the previous one passes. None of the refused attempts stores
        // a user name.
        Select("sCountryCode", 0);
        Type("etxMobile", "791234567");
        Click("btnLogin");
        Assert.Equal(S(Resource.String.LoginCountryCode), LastToast);
        Select("sCountryCode", 1);
        Type("etxMobile", " ");
        Click("btnLogin");
        Assert.Equal(S(Resource.String.LoginMobile), LastToast);
        Type("etxMobile", "791234567");
        Click("btnLogin");
        Assert.Equal(S(Resource.String.LoginPassword), LastToast);
        Assert.Equal("Login", TopName);
        Assert.Null(Pref("UserName"));
    }

    [Theory]
    [InlineData("791234567")]
    [InlineData("0791234567")]
    public void LoginAcceptsTheMobileWithOrWithoutItsLeadingZero(string mobile)
    {
        Start<Login>("LngID=1");
        Type("etxMobile", mobile);
        Type("etxPassword", "pass123");
        Click("btnLogin");
        AssertTop<SearchAdsLevel1>();
    }

    /// <summary>
    /// A wrong mobile and a wrong password get different messages. The negative button closes only
    /// the dialog, and nothing is stored.
    /// </summary>
    [Theory]
    [InlineData("771234567", "pass123", Resource.String.WrongMobileNo)]
    [InlineData("791234567", "pass999", Resource.String.WrongPassword)]
    public void LoginRefusedShowsWhy(string mobile, string password, int message)
    {
        Start<Login>("LngID=1");
        Type("etxMobile", mobile);
        Type("etxPassword", password);
        Click("btnLogin");
        Assert.Equal(S(message), Message);
        Click("negativeButton");
        Assert.Null(Phone.Dialog);
        Assert.Equal("Login", TopName);
        Assert.Null(Pref("UserName"));
    }

    [Fact]
    public void LoginWithoutTheServiceSaysSomethingWentWrong()
    {
        Start<Login>("LngID=1");
        Type("etxMobile", "791234567");
        Type("etxPassword", "pass123");
        // Going offline just before the click makes the login call fail while the screen stays
        // open.
        Offline();
        Click("btnLogin");
        Assert.Equal(S(Resource.String.MsgError), Message);
        Assert.Equal("Login", TopName);
        Phone.Reset();
        // After a reset, even opening Login fails, because its country list comes from the
        // service.
        Start<Login>("LngID=1"); // the country list can't be had either
        Assert.Equal(S(Resource.String.MsgError), Message);
    }

    [Fact]
    public void ForgotPasswordOpensResetPassword()
    {
        Start<Login>("LngID=1");
        Click("btnForgotPass");
        Assert.Equal("ResetPassword", TopName);
        Assert.Equal("1", Extra("LngID"));
    }
}
