/*
 * Tests the portal parsers: teams and shoeboxes read from property-list dictionaries, shoeboxes
 * read from dotted text, and the shoebox request factory. Plist gives each key the value key plus
 * "-value", so every parsed field can be traced back to its key. A failed TryParse is expected to
 * return false and set its out value to null.
 */
using MonoDevelop.MacDev;
using Xamarin.MacDev;
using Xunit;

public class PortalTests
{
	static PDictionary Plist (params string[] keys)
	{
		var plist = new PDictionary ();
		foreach (var key in keys)
			plist.Add (key, new PString (key + "-value"));
		return plist;
	}

	[Fact]
	public void TeamNeedsTeamIdAndName ()
	{
		AppleDevPortalTeam team;
		Assert.True (AppleDevPortalTeam.TryParse (Plist ("teamId", "name"), out team));
		Assert.Equal ("teamId-value", team.Id);
		Assert.Equal ("name-value", team.Name);

		// Dropping either teamId or name makes parsing fail.
		Assert.False (AppleDevPortalTeam.TryParse (Plist ("name"), out team));
		Assert.Null (team);
		Assert.False (AppleDevPortalTeam.TryParse (Plist ("teamId"), out team));
		Assert.Null (team);
	}

	[Fact]
	public void ShoeboxFromPlistNeedsIdentifierPrefixAndName ()
	{
		AppleDevPortalShoebox shoebox;
		Assert.True (AppleDevPortalShoebox.TryParse (Plist ("identifier", "prefix", "name"), out shoebox));
		Assert.Equal ("identifier-value", shoebox.Identifier);
		Assert.Equal ("prefix-value", shoebox.Prefix);
		Assert.Equal ("name-value", shoebox.Name);

		// Each of these dictionaries lacks exactly one of the three required keys.
		foreach (var plist in new[] { Plist ("prefix", "name"), Plist ("identifier", "name"), Plist ("identifier", "prefix") }) {
			Assert.False (AppleDevPortalShoebox.TryParse (plist, out shoebox));
			Assert.Null (shoebox);
		}
	}

	[Fact]
	public void ShoeboxFromTextSplitsTenCharacterTeamPrefix ()
	{
		AppleDevPortalShoebox shoebox;
		// Ten upper-case letters or digits before the first dot become Prefix, and the rest
		// becomes Identifier. The later cases show that nine characters, lower case or a hyphen
		// don't count as a prefix.
		Assert.True (AppleDevPortalShoebox.TryParse ("ABCDE12345.com.foo", out shoebox));
		Assert.Equal ("ABCDE12345", shoebox.Prefix);
		Assert.Equal ("com.foo", shoebox.Identifier);
		Assert.Equal ("ABCDE12345.com.foo", shoebox.ToString ());
	}

	[Theory]
	[InlineData ("com.foo")]
	[InlineData ("ABCDE1234.com.foo")]
	[InlineData ("abcde12345.com.foo")]
	[InlineData ("ABCDE-2345.com.foo")]
	public void ShoeboxFromTextWithoutTeamPrefixKeepsWholeTextBehindPlaceholder (string value)
	{
		AppleDevPortalShoebox shoebox;
		Assert.True (AppleDevPortalShoebox.TryParse (value, out shoebox));
		Assert.Equal ("$(TeamIdentifierPrefix)", shoebox.Prefix);
		Assert.Equal (value, shoebox.Identifier);
		// The placeholder is joined straight to the identifier, with no dot added.
		Assert.Equal ("$(TeamIdentifierPrefix)" + value, shoebox.ToString ());
	}

	[Theory]
	[InlineData ("")]
	[InlineData ("com")]
	[InlineData (".com.foo")]
	[InlineData ("ABCDE12345.")]
	public void ShoeboxFromTextRejectsMissingFirstOrLastDot (string value)
	{
		AppleDevPortalShoebox shoebox;
		// Empty text, text without a dot, a leading dot and a trailing dot are all rejected.
		Assert.False (AppleDevPortalShoebox.TryParse (value, out shoebox));
		Assert.Null (shoebox);
	}

	[Fact]
	public void ShoeboxRequestIsNewContextWithNoLists ()
	{
		var context = AppleDevPortalRequestContext.CreateShoeboxRequest ();
		Assert.IsAssignableFrom<AppleWebServicesContext> (context);
		Assert.Null (context.Teams);
		Assert.Null (context.Shoeboxes);
		// Each call builds a new context, and both lists start out null.
		Assert.NotSame (context, AppleDevPortalRequestContext.CreateShoeboxRequest ());
	}
}
