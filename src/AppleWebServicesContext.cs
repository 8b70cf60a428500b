/*
 * The base of the contexts that carry a query to Apple's web services.
 */
namespace MonoDevelop.MacDev
{
	public abstract class AppleWebServicesContext
	{
	}
}
