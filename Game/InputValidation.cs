using System.Text.RegularExpressions;

/// <summary>
/// Input rules of the login and register screens.
/// </summary>
public static class InputValidation
{
	/// <summary>
	/// An account name is 6 to 16 letters, digits or underscores and starts with a letter.
	/// </summary>
	public static bool IsAccountName(string s)
	{
		return s != null && Regex.IsMatch(s, "^[A-Za-z][A-Za-z0-9_]{5,15}$");
	}
}
