// Jobs 11 (Change mobile number), 12 (Change password) and 13 (Edit profile), and the rules they rest on.
using Android.Host;
using Welnetec.Droid;
using Xunit;

/// <summary>
/// Each test starts from the fresh service data and empty preferences that the base class sets up.
/// Profile 1 begins with mobile "0791234567" and password "pass123", which are the values the
/// refusal tests assert are left unchanged.
/// </summary>
public class AccountTests : PhoneTest
{
    [Fact]
    public void ChangeMobileNumberSavesAndRemembersTheNewNumber()
    {
        // The login is stored first so the test can check two things: that saving a new number
        // also rewrites the stored user name, and that a later launch still logs in with it.
        StoreLogin();
        // The screen splits the profile's number into country and local part. The spinner stands
        // at position 1 with code "962", and the box holds "791234567" without its leading zero.
        Start<ChangeMobileNumber>("LngID=1", "ProfileID=1");
        Assert.Equal(1, Spinner("spCountryCode"));
        Assert.Equal("962", Text("txtCountryCode"));
        Assert.Equal("791234567", Text("txtMobileNumber"));
        Type("txtMobileNumber", "771234567");
        Click("imbToolBarSave");
        // Message reads whichever dialog is open, so this proves the result came as a dialog, not
        // as a toast.
        Assert.Equal(S(Resource.String.SuccessMobileNoSave), Message);
        // Both the service profile and the stored user name receive "0771234567": the nine typed
        // digits gain one leading zero.
        Assert.Equal("0771234567", Profile("1").MobileNo);
        Assert.Equal("0771234567", Pref("UserName"));
        // Dismissing the success dialog closes the screen. Nothing was started beneath it, so no
        // activity remains.
        Click("btnAlertSingle");
        Assert.Null(TopName);
        // After a reset the launcher reads the rewritten user name from preferences. Reaching home
        // shows that the service accepts the new number together with the stored password.
        Phone.Reset();
        Start<MainActivity>();
        AssertTop<SearchAdsLevel1>();
    }

    /// <summary>
    /// Typing the zero or leaving it out gives the same result. "0771234567" is kept as typed and
    /// "771234567" gains a zero, so exactly one zero is sent either way.
    /// </summary>
    [Theory]
    [InlineData("0771234567")]
    [InlineData("771234567")]
    public void ChangeMobileNumberSendsOneLeadingZero(string typed)
    {
        Start<ChangeMobileNumber>("LngID=1", "ProfileID=1");
        Type("txtMobileNumber", typed);
        Click("imbToolBarSave");
        Assert.Equal("0771234567", Profile("1").MobileNo);
    }

    /// <summary>
    /// A number already held by another profile and the profile's unchanged number are both refused
    /// with the same message.
    /// </summary>
    [Theory]
    [InlineData("781234567")] // another profile's number
    [InlineData("791234567")] // the profile's own number
    public void ChangeMobileNumberToARegisteredNumberIsRefused(string mobile)
    {
        StoreLogin();
        Start<ChangeMobileNumber>("LngID=1", "ProfileID=1");
        Type("txtMobileNumber", mobile);
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.ExistsMobileNoNo), Message);
        // The right button closes only the dialog. Neither the service profile nor the stored user
        // name changes.
        Click("btnAlertRight");
        Assert.Equal("ChangeMobileNumber", TopName);
        Assert.Equal("0791234567", Profile("1").MobileNo);
        Assert.Equal("0791234567", Pref("UserName"));
    }

    [Fact]
    public void ChangeMobileNumberValidatesCountryThenNumberAndCancelAsks()
    {
        Start<ChangeMobileNumber>("LngID=1", "ProfileID=1");
        // Expect saves and reads the latest toast, because validation failures here appear as
        // toasts while save results appear as dialogs.
        void Expect(int message) { Click("imbToolBarSave"); Assert.Equal(S(message), LastToast); }
        // Position 0 is the no-choice entry, and the country is checked before the number is
        // looked at.
        Select("spCountryCode", 0);
        Expect(Resource.String.CountryCodeError);
        // The code box follows the spinner: position 2 shows "966".
        Select("spCountryCode", 2);
        Assert.Equal("966", Text("txtCountryCode"));
        // A blank number fails the first check. A short number and one containing a letter both
        // fail the second check.
        Type("txtMobileNumber", " ");
        Expect(Resource.String.MobileNumberError);
        Type("txtMobileNumber", "77123456");
        Expect(Resource.String.MobileNumberError2);
        Type("txtMobileNumber", "77123456a");
        Expect(Resource.String.MobileNumberError2);
        // None of the refused saves reached the service.
        Assert.Equal("0791234567", Profile("1").MobileNo);
        // Back does not leave directly; it asks for confirmation first.
        Back();
        Assert.Equal(S(Resource.String.ConfirmCancel), Message);
        Click("btnAlertRight"); // No
        Assert.Equal("ChangeMobileNumber", TopName);
        // The toolbar cancel asks the same question as Back does.
        Click("imbToolBarCancel");
        Click("btnAlertLeft"); // Yes
        Assert.Null(TopName);
    }

    /// <summary>
    /// All three boxes are written on every call, empty ones included, so each attempt overwrites
    /// what the previous attempt left typed.
    /// </summary>
    static void ChangePassword(string current, string next, string repeat)
    {
        Type("txtCurrentPassword", current);
        Type("txtNewPassword", next);
        Type("txtRepeatNewPassword", repeat);
        Click("imbToolBarSave");
    }

    [Fact]
    public void ChangePasswordSavesTheNewPassword()
    {
        Start<ChangePassword>("LngID=1", "ProfileID=1");
        ChangePassword("pass123", "abc456", "abc456");
        Assert.Equal(S(Resource.String.SuccessfulChangePassword), Message);
        Assert.Equal("abc456", Profile("1").Password);
        // The negative button closes both the dialog and the screen.
        Click("btnNegativeButton");
        Assert.Null(TopName);
    }

    [Fact]
    public void ChangePasswordWithoutTheServiceSaysSomethingWentWrong()
    {
        Start<ChangePassword>("LngID=1", "ProfileID=1");
        // Going offline after the screen has started makes only the save call fail. The failure
        // shows as a toast and the screen stays open.
        Offline();
        ChangePassword("pass123", "abc456", "abc456");
        Assert.Equal(S(Resource.String.MsgError), LastToast);
        Assert.Equal("ChangePassword", TopName);
    }

    [Fact]
    public void ChangePasswordValidatesInOrderAndRefusesAWrongCurrentPassword()
    {
        Start<ChangePassword>("LngID=1", "ProfileID=1");
        ChangePassword("", "abc456", "abc456");
        Assert.Equal(S(Resource.String.RequiredCurrentPassword), LastToast);
        ChangePassword("pass123", "", "abc456");
        Assert.Equal(S(Resource.String.RequiredNewPassword), LastToast);
        // "abcdef" is refused in a dialog even though the repeat is empty. This shows the new
        // password's format is checked before the repeat is required; "abc456" passes that check.
        ChangePassword("pass123", "abcdef", "");
        Assert.Equal(S(Resource.String.InvalidPassword), Message);
        // Here the neutral button closes only the dialog.
        Click("btnNeutralButton");
        Assert.Null(Phone.Dialog);
        // A missing repeat is reported as a toast, so no dialog opens.
        ChangePassword("pass123", "abc456", "");
        Assert.Equal(S(Resource.String.RequiredRepeatNewPassword), LastToast);
        Assert.Null(Phone.Dialog);
        // Only once all local checks pass is the current password compared. A wrong current
        // password leaves the stored one as it was.
        ChangePassword("pass123", "abc456", "abc457");
        Assert.Equal(S(Resource.String.WrongRepeatPassword), Message);
        Click("btnPositiveButton"); // Cancel
        ChangePassword("pass124", "abc456", "abc456");
        Assert.Equal(S(Resource.String.WrongCurrentPassword), Message);
        Assert.Equal("pass123", Profile("1").Password);
        // On the wrong-password dialog the same neutral button also closes the screen.
        Click("btnNeutralButton"); // OK leaves
        Assert.Null(TopName);
    }

    [Fact]
    public void EditProfileFillsTheFormAndSavesTheChanges()
    {
        // The form is filled from profile 1: spinner positions 1, 1, 1, 3 and 7, the year item
        // "1990", and the male option checked.
        Start<EditProfile>("LngID=1", "ProfileID=1");
        Assert.Equal("Ahmad", Text("txtFirstName"));
        Assert.Equal("Abdoun", Text("txtRegion"));
        Assert.Equal(new[] { 1, 1, 1, 3, 7 }, new[] { Spinner("spCountry"), Spinner("spCity"), Spinner("spNationality"), Spinner("spMonth"), Spinner("spDay") });
        Assert.Equal("1990", Phone.Find<Android.Widget.Spinner>("spYear").SelectedItem);
        Assert.True(Phone.Find<Android.Widget.RadioButton>("rdbMale").Checked);
        Type("txtFirstName", "Omar");
        // City position 2 is saved as CityID "2".
        Select("spCity", 2);
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.AlertSuccessSaveMsg), Message);
        var p = Profile("1");
        // Only the first name and the city change; every other value is saved as it was loaded.
        // The birthday is built from the year item and the month and day positions, so 1990, 3 and
        // 7 give "1990-03-07".
        Assert.Equal(new[] { "Omar", "Khalil", "1", "2", "Abdoun", "1", "1990-03-07", "1" },
            new[] { p.FirstName, p.LastName, p.CountryID, p.CityID, p.Region, p.NationalityID, p.Birthday, p.GenderID });
        Click("btnConfirm");
        Assert.Null(TopName);
    }

    [Fact]
    public void EditProfileSaysWhenTheServerRefusesTheSave()
    {
        Start<EditProfile>("LngID=1", "ProfileID=1");
        // Removing the profile makes the save fail with MsgError in a dialog. Confirm closes only
        // that dialog and leaves the screen open.
        Data.Profiles.Remove(Profile("1"));
        Click("imbToolBarSave");
        Assert.Equal(S(Resource.String.MsgError), Message);
        Click("btnConfirm");
        Assert.Equal("EditProfile", TopName);
        Assert.Null(Phone.Dialog);
    }

    [Fact]
    public void EditProfileValidatesTheFieldsInFormOrder()
    {
        Start<EditProfile>("LngID=1", "ProfileID=1");
        void Expect(int message) { Click("imbToolBarSave"); Assert.Equal(S(message), LastToast); }
        // Both names are blank but only the first-name error shows. The fields are checked in form
        // order and the first failure is the one reported.
        Type("txtFirstName", " ");
        Type("txtLastName", " ");
        Expect(Resource.String.ErrorFirstName);
        Type("txtFirstName", "Omar");
        Expect(Resource.String.ErrorLastName);
        Type("txtLastName", "Saleh");
        Select("spCountry", 0);
        Expect(Resource.String.ErrorCountry);
        // Changing the country reloads the city list with that country's cities. The list then
        // holds three entries with the placeholder "City" selected.
        Select("spCountry", 2); // another country: its cities, none chosen
        Assert.Equal(S(Resource.String.City), Phone.Find<Android.Widget.Spinner>("spCity").SelectedItem);
        Assert.Equal(3, Phone.Find<Android.Widget.Spinner>("spCity").Count);
        // The region is blank too, yet the city error comes first because the city precedes the
        // region.
        Type("txtRegion", " ");
        Expect(Resource.String.ErrorCity);
        Select("spCity", 1);
        Expect(Resource.String.ErrorRegion);
        Type("txtRegion", "Olaya");
        Select("spNationality", 0);
        Expect(Resource.String.ErrorNationality);
        Select("spNationality", 1);
        Select("spMonth", 0);
        Expect(Resource.String.ErrorDateOfBirth);
        // No failed attempt changed the profile on the service.
        Assert.Equal("Ahmad", Profile("1").FirstName);
    }

    [Fact]
    public void EditProfileCancelAsksYesLeavesNoStays()
    {
        Start<EditProfile>("LngID=1", "ProfileID=1");
        Type("txtFirstName", "Omar");
        // Back asks AlertMsgCancel. No keeps the screen; Yes after the toolbar cancel leaves and
        // discards the typed name.
        Back();
        Assert.Equal(S(Resource.String.AlertMsgCancel), Message);
        Click("btnCancel"); // No
        Assert.Equal("EditProfile", TopName);
        Assert.Null(Phone.Dialog);
        Click("imbToolBarCancel");
        Click("btnSuccess"); // Yes
        Assert.Null(TopName);
        Assert.Equal("Ahmad", Profile("1").FirstName);
    }
}
