/*
 * Builds a team from a portal property-list dictionary, and only when both the team id and the
 * name strings are present.
 */
namespace MonoDevelop.MacDev
{
	using Xamarin.MacDev;

	public class AppleDevPortalTeam
	{
		public string Name { get; private set; }
		public string Id { get; private set; }

		public static bool TryParse (PDictionary plist, out AppleDevPortalTeam team)
		{
			team = null;

			PString id;
			// A missing key returns false with team still null.
			if (!plist.TryGetValue<PString> ("teamId", out id))
				return false;

			PString name;
			if (!plist.TryGetValue<PString> ("name", out name))
				return false;

			team = new AppleDevPortalTeam {
				Name = name.Value,
				Id = id.Value,
			};
			
			return true;
		}
	}
}
