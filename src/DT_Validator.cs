using System;
using System.Text.RegularExpressions;

public class DT_Validator
{
    public DT_Validator() { }

    /// <summary>
    /// Digits only, at least one.
    /// </summary>
    public static bool IsNumber(string Value)
    {
        return Value != null && Regex.IsMatch(Value, "^[0-9]+$");
    }

    /// <summary>
    /// At least 6 characters, with at least one letter and one digit.
    /// </summary>
    public static bool IsValidPassword(string Value)
    {
        return Value != null && Value.Length >= 6 && Regex.IsMatch(Value, "[A-Za-z]") && Regex.IsMatch(Value, "[0-9]");
    }
}
