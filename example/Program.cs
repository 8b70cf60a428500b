/*
 * The library's start: prints each app identifier given after the first two arguments, then asks
 * for an Apple ID and password with the developer account dialog.
 * Usage: Example.exe APPLE_ID editable|fixed [APP_ID ...]
 */
using System;
using MonoDevelop.MacDev;

static class Program
{
	static void Main (string[] args)
	{
		for (int i = 2; i < args.Length; i++) {
			AppleDevPortalShoebox shoebox;
			if (AppleDevPortalShoebox.TryParse (args[i], out shoebox))
				Console.WriteLine ("{0}: prefix {1}, identifier {2}, {3}", args[i], shoebox.Prefix, shoebox.Identifier, shoebox);
			else
				Console.WriteLine ("{0}: not an app identifier", args[i]);
		}

		Gtk.Application.Init ();
		var dialog = new DeveloperAccountDialog {
			UserName = args.Length > 0 ? args[0] : null,
			CanEditUserName = args.Length < 2 || args[1] != "fixed",
		};
		if (dialog.Run ())
			Console.WriteLine ("OK: {0}", dialog.UserName);
		else
			Console.WriteLine ("Cancelled");
	}
}
