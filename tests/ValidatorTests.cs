// DT_Validator: the rules behind the mobile number and password checks of the forms.
using Xunit;

public class ValidatorTests
{
    [Theory]
    [InlineData("0791234567", true)]
    [InlineData("", false)]
    [InlineData(null, false)]
    [InlineData("79123456a", false)]
    [InlineData(" 791234567", false)]
    [InlineData("+962791234567", false)]
    [InlineData("٠٧٩١٢٣٤٥٦٧", false)] // Arabic-Indic digits
    public void IsNumberAcceptsAsciiDigitsOnly(string value, bool expected) => Assert.Equal(expected, DT_Validator.IsNumber(value));

    [Theory]
    [InlineData("abc123", true)]
    [InlineData("abc12", false)]   // 5 characters
    [InlineData("abcdef", false)]  // no digit
    [InlineData("123456", false)]  // no letter
    [InlineData("", false)]
    [InlineData(null, false)]
    public void IsValidPasswordNeedsSixCharactersWithLettersAndDigits(string value, bool expected) => Assert.Equal(expected, DT_Validator.IsValidPassword(value));
}
