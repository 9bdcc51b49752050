using System.Text.RegularExpressions;

public class WinAlert {

	/// <summary>
	/// A plain address: text before one @, and a domain with a dot in it.
	/// </summary>
	public static bool IsEmail (string email) {
		return Regex.IsMatch (email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
	}
}
