/*
 * Reads an app identifier either from a portal dictionary holding identifier, prefix and name
 * strings, or from typed text split at its first dot into a team prefix and the rest. ToString
 * joins the two parts back together.
 */
using System;

namespace MonoDevelop.MacDev
{
	using Xamarin.MacDev;

	public class AppleDevPortalShoebox
	{
		public string Identifier { get; private set; }
		public string Prefix { get; private set; }
		public string Name { get; private set; }

		public static bool TryParse (PDictionary plist, out AppleDevPortalShoebox shoebox)
		{
			shoebox = null;

			PString bundleIdSuffix;
			if (!plist.TryGetValue<PString> ("identifier", out bundleIdSuffix))
				return false;

			PString bundleIdPrefix;
			if (!plist.TryGetValue<PString> ("prefix", out bundleIdPrefix))
				return false;

			PString name;
			if (!plist.TryGetValue<PString> ("name", out name))
				return false;

			shoebox = new AppleDevPortalShoebox {
				Identifier = bundleIdSuffix.Value,
				Prefix = bundleIdPrefix.Value,
				Name = name.Value,
			};

			return true;
		}

		public static bool TryParse (string value, out AppleDevPortalShoebox shoebox)
		{
			var dotIdx = value.IndexOf ('.');

			shoebox = null;

			// Text with no dot, or with a dot first or last, is rejected.
			if (dotIdx == -1 || dotIdx == 0 || dotIdx == value.Length - 1)
				return false;

			bool hasTeamPrefix = false;

			// The text counts as having a team prefix only when exactly ten digits or ASCII
			// uppercase letters come before the first dot. For example, ABCDE12345.com.foo gives
			// prefix ABCDE12345 and identifier com.foo.
			if (dotIdx == 10) {
				hasTeamPrefix = true;
				for (int i = 0; i < dotIdx; ++i) {
					if (!(value[i] <= 'Z' && char.IsLetterOrDigit (value[i]))) {
						hasTeamPrefix = false;
						break;
					}
				}
			}

			string prefix, identifier;
			if (hasTeamPrefix) {
				prefix = value.Substring (0, dotIdx);
				identifier = value.Substring (dotIdx + 1);
			} else {
				// Otherwise the whole text becomes the identifier behind the placeholder prefix.
				prefix = "$(TeamIdentifierPrefix)";
				identifier = value;
			}

			shoebox = new AppleDevPortalShoebox {
				Prefix = prefix,
				Identifier = identifier,
			};

			return true;
		}

		public override string ToString ()
		{
			// The placeholder is joined with no dot, so a parsed value prints back unchanged.
			if (Prefix == "$(TeamIdentifierPrefix)")
				return Prefix + Identifier;

			return Prefix + "." + Identifier;
		}
	}
}
