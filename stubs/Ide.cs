/*
 * Stand-in for the IDE that hosts the add-in: the platform dialog base, the message service that
 * runs a Gtk dialog modally, and a translation catalog that returns its text unchanged.
 */
namespace MonoDevelop.Components.Extensions
{
	public class PlatformDialogData
	{
	}

	public abstract class PlatformDialog<T> where T : PlatformDialogData, new ()
	{
		protected T data = new T ();

		public string Title { get; set; }
		public Gtk.Window TransientFor { get; set; }

		public bool Run ()
		{
			return RunDefault ();
		}

		protected abstract bool RunDefault ();
	}
}

namespace MonoDevelop.Ide
{
	public static class MessageService
	{
		public static int RunCustomDialog (Gtk.Dialog dialog, Gtk.Window parent)
		{
			if (parent != null)
				dialog.TransientFor = parent;
			return dialog.Run ();
		}
	}
}

namespace Xamarin.Components.Ide
{
	public static class TranslationCatalog
	{
		public static string GetString (string text)
		{
			return text;
		}
	}
}
