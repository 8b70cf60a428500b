/*
 * A web-services context that holds the teams and app identifiers for a portal query; the factory
 * leaves both lists null.
 */
using System.Collections.Generic;

namespace MonoDevelop.MacDev
{
	public class AppleDevPortalRequestContext : AppleWebServicesContext
	{
		public List<AppleDevPortalTeam> Teams { get; internal set; }
		public List<AppleDevPortalShoebox> Shoeboxes { get; internal set; }

		public static AppleDevPortalRequestContext CreateShoeboxRequest ()
		{
			return new AppleDevPortalRequestContext ();
		}
	}
}
