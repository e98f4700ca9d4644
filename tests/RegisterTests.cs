// Jobs 3 (Register) and 4 (Reset password), and the rules they rest on.
using Welnetec.Droid;
using Xunit;

public class RegisterTests : PhoneTest
{
    // Opens Register from Welcome and fills in a valid form.
    static void FillRegister(string mail = "omar@example.com", string mobile = "771234567")
    {
        // Register is opened through Welcome rather than started directly, so Welcome sits beneath
        // it with LngID=1.
        Start<Welcome>("LngID=1");
        Click("btnRegister");
        Type("txtFirstName", "Omar");
        Type("txtLastName", "Saleh");
        Type("txtMail", mail);
        Select("spNationality", 1);
        Type("txtMobile", mobile);
        Select("spDayOfBirth", 7);
        Select("spMonthOfBirth", 3);
        // Index 1 of the year spinner gives a birth year twenty years before the current one. With
        // day index 7 and month index 3, the first test expects a birthday like 2005-03-07 when
        // run in 2025.
        Select("spYearOfBirth", 1);
        Click("rbtMale");
        Type("txtPassword", "abc123");
    }

    [Fact]
    public void RegisterStoresTheLoginAndOpensHomeAndARelaunchStaysLoggedIn()
    {
        FillRegister();
        Click("btnRegister");
        // The two seeded profiles take IDs up to 2, so the new account is expected to get
        // profileID 3.
        AssertTop<SearchAdsLevel1>(profileID: "3");
        var p = Profile("3");
        // The nine typed digits 771234567 are stored with a leading zero, as 0771234567.
        Assert.Equal("0771234567", p.MobileNo);
        Assert.Equal("abc123", p.Password);
        Assert.Equal("1", p.GenderID);
        Assert.Equal((System.DateTime.Now.Year - 20) + "-03-07", p.Birthday);
        // The login name is the stored mobile number. The password is absent from plain
        // preferences and appears only through Secret.
        Assert.Equal("0771234567", Pref("UserName"));
        Assert.Null(Pref("Password"));
        Assert.Equal("abc123", Secret("Password"));
        Assert.Equal("jo", Pref("CountryISO"));
        // After the phone reset, launching MainActivity must land on the home screen of profile 3,
        // which shows the saved login is reused.
        Android.Host.Phone.Reset();
        Start<MainActivity>();
        AssertTop<SearchAdsLevel1>(profileID: "3");
    }

    [Fact]
    public void RegisterValidatesTheFieldsInFormOrder()
    {
        Start<Register>("LngID=1");
        Assert.Equal(1, Spinner("spCountry")); // the SIM's country
        // Each call presses Register once and compares the latest toast. Filling one field after
        // each call proves the checks run in the order of the form.
        void Expect(int message) { Click("btnRegister"); Assert.Equal(S(message), LastToast); }
        Expect(Resource.String.lblEnterFirstName);
        Type("txtFirstName", "Omar");
        Expect(Resource.String.lblEnterLastName);
        Type("txtLastName", "Saleh");
        Expect(Resource.String.lblEnterEmail);
        Type("txtMail", "omar@example.com");
        Select("spCountry", 0);
        Expect(Resource.String.lblEnterCountry);
        Select("spCountry", 1);
        Select("spCountryCode", 0);
        Expect(Resource.String.lblEnterCountryCode);
        Select("spCountryCode", 1);
        Expect(Resource.String.lblEnterNationality);
        Select("spNationality", 1);
        Expect(Resource.String.lblEnterMobile);
        // Eight digits fail the format check, a letter fails it too, and nine digits pass.
        Type("txtMobile", "77123456");
        Expect(Resource.String.lblInvalidMobileFormat);
        Type("txtMobile", "77123456x");
        Expect(Resource.String.lblInvalidMobileFormat);
        Type("txtMobile", "771234567");
        Select("spDayOfBirth", 7);
        Select("spYearOfBirth", 1);
        // The month is still at index 0, so the birth date is rejected before the gender check is
        // reached.
        Expect(Resource.String.lblInvalidBirthDate);
        Select("spMonthOfBirth", 2);
        Select("spDayOfBirth", 30);
        Expect(Resource.String.lblInvalidBirthDate); // 30 February
        Select("spDayOfBirth", 7);
        Select("spMonthOfBirth", 3);
        Expect(Resource.String.lblInvalidGender);
        Click("rbtMale");
        Click("btnRegister");
        // A missing password is reported in a dialog, not a toast. The profile count staying at 2
        // confirms nothing was saved.
        Assert.Equal(S(Resource.String.lblInvalidPassword), Message);
        Assert.Equal(2, Data.Profiles.Count);
    }

    [Theory]
    [InlineData("ahmad@example.com", "771234567", Resource.String.lblExistsEmail)]
    [InlineData("omar@example.com", "791234567", Resource.String.lblExistsMobileNo)]
    public void RegisterWithATakenEmailOrMobileShowsWhichOne(string mail, string mobile, int message)
    {
        // Each row collides with seeded data on exactly one field. The mail or the mobile is kept
        // at a value that does not clash, so the message names the taken one.
        FillRegister(mail, mobile);
        Click("btnRegister");
        Assert.Equal(S(message), Message);
        Click("btnOk");
        Assert.Equal("Register", TopName);
        Assert.Equal(2, Data.Profiles.Count);
        Assert.Null(Pref("UserName"));
    }

    [Fact]
    public void RegisterWithoutTheServiceSaysSomethingWentWrong()
    {
        FillRegister();
        // Going offline only after the form is filled lets validation pass, so the failure comes
        // from the service call alone.
        Offline();
        Click("btnRegister");
        Assert.Equal(S(Resource.String.MsgError), LastToast);
        Assert.Equal("Register", TopName);
    }

    [Fact]
    public void RegisterBackAsksThenReturnsToWelcome()
    {
        Start<Register>("LngID=1");
        Click("btnTermsAndConditions");
        Assert.Equal("TermsAndConditions", TopName);
        // The page shown is the English text of item 2.
        Assert.Equal("webView WebView \"" + Data.Items.Find(i => i.ID == "2").En + "\"", WebPage);
        Back();
        // The first Back closes the terms screen, and the second asks to cancel registration.
        Back();
        Assert.Equal(S(Resource.String.lblConfirmCancelRegister), Message);
        Click("btnOk"); // No
        Assert.Equal("Register", TopName);
        Assert.Null(Message);
        Click("imbToolBarBack");
        Click("btnYes");
        Assert.Equal("Welcome", TopName);
        Assert.Equal("1", Extra("LngID"));
    }

    [Fact]
    public void ResetPasswordBySmsSendsANewPassword()
    {
        Start<ResetPassword>("LngID=1");
        // The country code field starts at 962.
        Assert.Equal("962", Text("etxCountryCode"));
        Type("etxMobileOrEmail", "791234567");
        Click("btnResetPass");
        Assert.Equal(S(Resource.String.AlertMesgSuccessResetMobile), Message);
        Assert.NotEqual("pass123", Profile("1").Password);
        Click("btnAddNew");
        // Dismissing the success dialog leaves no screen on top.
        Assert.Null(TopName);
    }

    [Theory]
    [InlineData("ahmad@example.com", Resource.String.AlertMesgSuccessResetEmail, true)]
    [InlineData("nobody@example.com", Resource.String.AlertMesgWrongEmailMobile, false)]
    public void ResetPasswordByEmailOrForAnUnknownAccount(string mobileOrEmail, int message, bool reset)
    {
        Start<ResetPassword>("LngID=1");
        Type("etxMobileOrEmail", mobileOrEmail);
        Click("btnResetPass");
        Assert.Equal(S(message), Message);
        // The seeded password of profile 1 is pass123, so a changed value means a reset happened.
        Assert.Equal(reset, Profile("1").Password != "pass123");
        Click("btnAddNew");
        Assert.Equal(reset ? null : "ResetPassword", TopName);
    }

    [Fact]
    public void ResetPasswordWithoutTheServiceSaysSomethingWentWrong()
    {
        Start<ResetPassword>("LngID=1");
        Type("etxMobileOrEmail", "791234567");
        Offline();
        Click("btnResetPass");
        Assert.Equal(S(Resource.String.MsgError), LastToast);
        Assert.Null(Message);
    }

    [Fact]
    public void ResetPasswordValidatesCountryThenMobileOrEmail()
    {
        Start<ResetPassword>("LngID=1");
        Select("sCountryCode", 0);
        Type("etxMobileOrEmail", "791234567");
        Click("btnResetPass");
        Assert.Equal(S(Resource.String.ErrorMesgSelectCountryCode), LastToast);
        Select("sCountryCode", 1);
        // A single space counts as no input.
        Type("etxMobileOrEmail", " ");
        Click("btnResetPass");
        Assert.Equal(S(Resource.String.ErrorMesgEnterMobileOrEmail), LastToast);
        Assert.Null(Message);
        // Neither failed attempt changed the stored password.
        Assert.Equal("pass123", Profile("1").Password);
    }
}
