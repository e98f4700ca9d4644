// Jobs 5 (Options menu), 6 (Change language) and 7 (Contact us), and the Arabic locale.
using System.Collections.Generic;
using Android.Host;
using Welnetec.Droid;
using Xunit;

public class OptionsTests : PhoneTest
{
    [Fact]
    public void OptionsOpensEachScreenWithLanguageAndProfile()
    {
        // The array holds pairs: a button ID, then the screen it should open. The loop steps
        // through them two at a time.
        var screens = new[] {
            "btnMyFavoritesAds", "Favorite", "btnInsertAnAd", "Category", "btnUpdateAnAd", "ProfileAds", "btnRenewSubscribe", "ProfileAds",
            "btnEditProfile", "EditProfile", "btnProfilePhoto", "ProfilePhoto", "btnChangeMobileNumber", "ChangeMobileNumber",
            "btnChangePassword", "ChangePassword", "btnLanguage", "Language", "btnContactUs", "ContactUs" };
        for (int i = 0; i < screens.Length; i += 2)
        {
            // A reset before each pair makes every click start from a fresh home screen.
            Phone.Reset();
            Start<SearchAdsLevel1>("LngID=1", "ProfileID=1");
            Click("btnOptions");
            Click(screens[i]);
            Assert.Equal(screens[i + 1], TopName);
            Assert.Equal("1", Extra("LngID"));
            Assert.Equal("1", Extra("ProfileID"));
            // Update and renew both open ProfileAds; DMLType "1" or "2" tells them apart.
            if (screens[i + 1] == "ProfileAds") Assert.Equal(screens[i] == "btnUpdateAnAd" ? "1" : "2", Extra("DMLType"));
        }
    }

    [Fact]
    public void LogOutAsksThenClearsTheLoginAndOpensWelcome()
    {
        StoreLogin(lngID: "1");
        Start<Options>("LngID=1", "ProfileID=1");
        Click("btnLogOut");
        Assert.Equal(S(Resource.String.MsgConfirmLogOut), Message);
        // No leaves the stored login in place.
        Click("btnTop"); // No
        Assert.Null(Phone.Dialog);
        Assert.Equal("0791234567", Pref("UserName"));
        Click("btnLogOut");
        Click("btnBottom"); // Yes
        // Yes blanks the stored user name and password to "" rather than removing them, clears the
        // secret and keeps LngID.
        Assert.Equal("Welcome", TopName);
        Assert.Equal("", Pref("UserName"));
        Assert.Equal("", Pref("Password"));
        Assert.Null(Secret("Password"));
        Assert.Equal("1", Pref("LngID"));
        // Because the stored user name is blank, the next launch opens Welcome.
        Phone.Reset();
        Start<MainActivity>();
        Assert.Equal("Welcome", TopName);
    }

    [Fact]
    public void LogOutLeavesNoLoggedInScreenBehindWelcome()
    {
        Start<SearchAdsLevel1>("LngID=1", "ProfileID=1");
        Click("btnOptions");
        Click("btnLogOut");
        Click("btnBottom"); // Yes
        Assert.Equal("Welcome", TopName);
        // Back from Welcome leaves nothing, so logging out clears the whole stack.
        Back();
        Assert.Null(TopName);
    }

    [Fact]
    public void LanguageArabicUpdatesServerAndPreferenceAndOpensHomeInArabic()
    {
        Start<Language>("LngID=1", "ProfileID=1");
        // The English button is disabled while English is the current language.
        Assert.False(Phone.Find("btnEnglish").Enabled);
        // Choosing Arabic writes LngID "2" both to the service profile and to preferences. It then
        // opens home in Arabic as the only activity.
        Click("btnArabic");
        Assert.Equal("2", Profile("1").LngID);
        Assert.Equal("2", Pref("LngID"));
        AssertTop<SearchAdsLevel1>("2");
        Assert.Single(Phone.Activities);
        Assert.Equal("الرئيسية", Text("lblToolBarTitle"));
    }

    [Fact]
    public void ContactUsShowsTheServiceContent()
    {
        Start<ContactUs>("LngID=1", "ProfileID=1");
        // WebPage picks the line of the screen dump that starts with "webView WebView " and
        // compares the quoted content with the item's English text.
        Assert.Equal("webView WebView \"" + Data.Items.Find(i => i.ID == "1").En + "\"", WebPage);
    }

    [Theory]
    [InlineData("ContactUs", "1")]
    [InlineData("TermsAndConditions", "2")]
    public void WebPagesShowPercentAndHashSignsAsSent(string screen, string itemID)
    {
        // The page contains '%' and '#', and both screens must show it unchanged.
        var page = "<p>Open 24/7, 50% off at branch #2</p>";
        Data.Items.Find(i => i.ID == itemID).En = page;
        // The screen is started by name, and Run then waits until the app is idle, as Start<T>
        // would.
        Phone.Start(screen, new Dictionary<string, string> { ["LngID"] = "1" });
        Run();
        Assert.Equal("webView WebView \"" + page + "\"", WebPage);
    }

    [Theory]
    [InlineData("Register")]
    [InlineData("ResetPassword")]
    [InlineData("EditProfile")]
    [InlineData("ContactUs")]
    [InlineData("TermsAndConditions")]
    [InlineData("ChangeMobileNumber")]
    [InlineData("SubCategory")]
    [InlineData("ProfileAds")]
    public void ScreensLoadingFromTheServiceSaySomethingWentWrongWithoutIt(string screen)
    {
        // Being offline from the start makes the service load that each of these screens runs on
        // opening fail, and the failure shows as a toast.
        Offline();
        Phone.Start(screen, new Dictionary<string, string> { ["LngID"] = "1", ["ProfileID"] = "1" });
        Run();
        Assert.Equal(S(Resource.String.MsgError), LastToast);
    }

    [Fact]
    public void ArabicUserGetsArabicScreensAndARightToLeftContactPage()
    {
        // Profile 2's Arabic choice on the service overrides the stored LngID "1". Home opens with
        // LngID "2" and ProfileID "2".
        StoreLogin("0781234567", "pass456", "1"); // profile 2 chose Arabic on the server
        Start<MainActivity>();
        AssertTop<SearchAdsLevel1>("2", "2");
        Assert.Equal("الرئيسية", Text("lblToolBarTitle"));
        Click("btnOptions");
        Assert.Equal("الخيارات", Text("lblToolBarTitle"));
        Click("btnLanguage");
        // Arabic is now the current language, so its button is disabled and the English one is
        // enabled.
        Assert.False(Phone.Find("btnArabic").Enabled);
        Assert.True(Phone.Find("btnEnglish").Enabled);
        Back();
        Click("btnContactUs");
        // For Arabic the contact page wraps the Arabic content in an html element with dir='rtl'.
        Assert.Equal("webView WebView \"<html dir='rtl'>" + Data.Items.Find(i => i.ID == "1").Ar + "</html>\"", WebPage);
    }
}
