// Jobs 8 (Insert an ad), 9 (Edit an ad) and 10 (Renew an ad), and the rules they rest on.
using System;
using System.Linq;
using Android.Host;
using Welnetec.Droid;
using Xunit;

/// <summary>
/// Every test starts with three ads on the service. A successful insert raises the count to four,
/// and the new ad gets ID "4".
/// </summary>
public class AdTests : PhoneTest
{
    // Options -> Insert an ad -> Vehicles -> Cars, as the given profile.
    static void OpenInsertAd(string profileID = "1")
    {
        // Pressing insert first shows a toast asking for ad details, then shows the category grid.
        // Taking the first category and then the first subcategory opens InsertAd, with the
        // subcategory shown as button text.
        Start<Options>("LngID=1", "ProfileID=" + profileID);
        Click("btnInsertAnAd");
        Assert.Equal(S(Resource.String.PleaseSelectAdDetails), LastToast);
        Item("grvCategory", 0);
        Assert.Equal("Vehicles", Text("txtTitle"));
        Item("lvSubCategory", 0);
        Assert.Equal("InsertAd", TopName);
        Assert.Equal("Cars", Text("btnSubCategory"));
    }

    [Fact]
    public void InsertAdStoresTheLocationSavesTheAdAndOpensMyAds()
    {
        // Saving writes the device location onto the profile before the ad is stored. The base
        // class has cleared GPS_ENABLED, so the location is available.
        OpenInsertAd();
        Type("etxTitle", "Bike");
        Type("etxDescription", "Red, 21 gears");
        Click("imbToolBarSave");
        Assert.Equal("31.9539", Profile("1").Latitude);
        Assert.Equal("35.9106", Profile("1").Longitude);
        Assert.Equal(S(Resource.String.InsertAd), Message);
        var ad = Data.Ads.Find(a => a.ID == "4");
        // The ad gets profile 1, category 1 and subcategory "11", the IDs behind "Vehicles" and
        // "Cars".
        Assert.Equal(new[] { "1", "1", "11", "Bike", "Red, 21 gears" }, new[] { ad.ProfileID, ad.CategoryID, ad.SubCategoryID, ad.Name, ad.Desc });
        // The neutral button opens ProfileAds with DMLType "1". That is the same value Options
        // passes for updating an ad.
        Click("neutralButton");
        AssertTop<ProfileAds>();
        Assert.Equal("1", Extra("DMLType"));
    }

    [Fact]
    public void InsertAdForANotActivatedProfileOpensConfirmAccount()
    {
        // Profile 2 is not activated. Its save opens ConfirmAccount for profile 2 instead, and no
        // ad is added.
        OpenInsertAd("2");
        Type("etxTitle", "Bike");
        Type("etxDescription", "Red");
        Click("imbToolBarSave");
        AssertTop<ConfirmAccount>(profileID: "2");
        Assert.Equal(3, Data.Ads.Count);
    }

    [Fact]
    public void InsertAdWithGpsOffNeedsAStoredLocation()
    {
        // GPS_ENABLED "0" turns location off. The base class clears it again before the next test.
        Environment.SetEnvironmentVariable("GPS_ENABLED", "0");
        OpenInsertAd();
        Type("etxTitle", "Bike");
        Type("etxDescription", "Red");
        Click("imbToolBarSave");
        // With GPS off and no stored location, the save is refused with a toast, and neither a
        // dialog nor an ad appears.
        Assert.Equal(S(Resource.String.WrongGPS), LastToast);
        Assert.Null(Phone.Dialog);
        Assert.Equal(3, Data.Ads.Count);
        // Once the profile holds coordinates, the save goes through and keeps them as stored.
        Profile("1").Latitude = "32.5";
        Profile("1").Longitude = "35.8";
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.InsertAd), Message);
        Assert.Equal("32.5", Profile("1").Latitude);
        Assert.Equal(4, Data.Ads.Count);
    }

    [Fact]
    public void InsertAdValidatesTitleThenDescriptionAndCancelAsks()
    {
        // The title is checked before the description, and a description of only a space counts as
        // missing.
        OpenInsertAd();
        Type("etxDescription", "Red");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.AlertType_MsgNoElem1), LastToast);
        Type("etxTitle", "Bike");
        Type("etxDescription", " ");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.AlertType_MsgNoElem2), LastToast);
        Assert.Equal(3, Data.Ads.Count);
        // Back asks for confirmation. The negative button stays on the screen; the positive one
        // returns to Options beneath it.
        Back();
        Assert.Equal(S(Resource.String.AlertType_ConfirmMsgCancelAd), Message);
        Click("negativeButton");
        Assert.Equal("InsertAd", TopName);
        Click("imbToolBarCancel");
        Click("positiveButton");
        Assert.Equal("Options", TopName);
    }

    [Fact]
    public void InsertAdReportsAFailedSaveWhenTheServiceFails()
    {
        OpenInsertAd();
        Type("etxTitle", "Bike");
        Type("etxDescription", "Red");
        Data.Ads = null; // the service fails while storing the ad
        Click("imbToolBarSave");
        // Back closes the failure dialog so that the save can be tried again offline. An
        // unreachable service gives the same message as a failing one.
        Assert.Equal(S(Resource.String.InsertAdFail), Message);
        Back();
        Offline();
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.InsertAdFail), Message);
    }

    [Fact]
    public void EditAdUpdatesTheAdAndReturnsToMyAds()
    {
        // With DMLType "1", tapping an ad opens EditAd with that ad's ID. The form is loaded with
        // its category and name.
        Start<ProfileAds>("LngID=1", "ProfileID=1", "DMLType=1");
        Item("lvAds", 0);
        AssertTop<EditAd>();
        Assert.Equal("1", Extra("AdID"));
        Assert.Equal("Vehicles", Text("btnSelectCategory"));
        Assert.Equal("Sedan 2015", Text("txtAdName"));
        Type("txtAdName", "Sedan 2016");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.SuccessSave), Message);
        Assert.Equal("Sedan 2016", Data.Ads.Find(a => a.ID == "1").Name);
        // Only the edited name changes; the description is saved as it was loaded.
        Assert.Equal("One owner, clean.", Data.Ads.Find(a => a.ID == "1").Desc);
        Click("btnAlertSingle");
        AssertTop<ProfileAds>();
        Assert.Equal("1", Extra("DMLType"));
    }

    [Fact]
    public void EditAdValidatesNameThenDescriptionAndReportsAFailedSave()
    {
        Start<ProfileAds>("LngID=1", "ProfileID=1", "DMLType=1");
        Item("lvAds", 0);
        // The name is checked before the description, and both errors appear as toasts.
        Type("txtAdName", " ");
        Type("txtAdDesc", " ");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.AdNameError), LastToast);
        Type("txtAdName", "Sedan");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.AdDescError), LastToast);
        Assert.Null(Phone.Dialog);
        Data.Ads.RemoveAll(a => a.ID == "1"); // the ad is gone from the service meanwhile
        Type("txtAdDesc", "Clean");
        Click("imbToolBarSave");
        // The single button closes only the failure dialog.
        Assert.Equal(S(Resource.String.FailedSave), Message);
        Click("btnAlertSingle");
        Assert.Equal("EditAd", TopName);
        Assert.Null(Phone.Dialog);
    }

    [Fact]
    public void RenewAdExtendsTheExpiryAndShowsTheDays()
    {
        // With DMLType "2", tapping an ad opens AdsRenew instead of EditAd.
        Start<ProfileAds>("LngID=1", "ProfileID=1", "DMLType=2");
        Item("lvAds", 0);
        AssertTop<AdsRenew>();
        Assert.Equal("1", Extra("AdID"));
        // Pack 2 adds 60 days to the seeded expiry. The message is the first text, then " (60) ",
        // then the second text.
        Click("rdbPack2");
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.SuccessfulNumberOfDays) + " (60) " + S(Resource.String.SuccessfulDays), Message);
        Assert.Equal(new DateTime(2027, 1, 10).AddDays(60), Data.Ads.Find(a => a.ID == "1").Expiry);
        // The test started at ProfileAds directly, yet afterwards the stack holds home, Options
        // and a ProfileAds with DMLType "2". Renewing therefore rebuilds that chain rather than
        // only closing AdsRenew.
        Click("btnNegativeButton");
        Assert.Equal(new[] { "SearchAdsLevel1", "Options", "ProfileAds" }, Phone.Activities.Select(a => a.GetType().Name));
        Assert.Equal("2", Extra("DMLType"));
    }

    [Fact]
    public void RenewAdNeedsAPack()
    {
        Start<ProfileAds>("LngID=1", "ProfileID=1", "DMLType=2");
        Item("lvAds", 0);
        // Without a pack the save is refused with a toast. No dialog opens and the expiry is
        // unchanged.
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.RequiredPackRenew), LastToast);
        Assert.Null(Phone.Dialog);
        Assert.Equal(new DateTime(2027, 1, 10), Data.Ads.Find(a => a.ID == "1").Expiry);
    }

    [Fact]
    public void RenewAdWithoutTheServiceSaysSomethingWentWrong()
    {
        Start<ProfileAds>("LngID=1", "ProfileID=1", "DMLType=2");
        Item("lvAds", 0);
        Click("rdbPack2");
        Offline();
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.MsgError), Message);
        // On this error dialog the negative button closes only the dialog; the screen stays.
        Click("btnNegativeButton");
        Assert.Equal("AdsRenew", TopName);
        Assert.Null(Phone.Dialog);
    }
}
