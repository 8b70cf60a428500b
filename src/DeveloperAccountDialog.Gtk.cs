/*
 * Shows a modal dialog that collects a developer account name and password and writes them back to
 * a shared data object only when the user presses OK. The dialog's properties read and write that
 * data object, so values set before running appear as initial field text. RunDefault builds the
 * GTK widgets, keeps OK enabled only while both fields are non-empty, runs the dialog modally and
 * destroys it afterwards.
 */
using System;
using Xamarin.Components.Ide;
using MonoDevelop.Ide;

namespace MonoDevelop.MacDev
{
	public class DeveloperAccountDialogData: MonoDevelop.Components.Extensions.PlatformDialogData
	{
		public bool CanEditUserName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
	}

	public class DeveloperAccountDialog : MonoDevelop.Components.Extensions.PlatformDialog<DeveloperAccountDialogData>
	{
		public DeveloperAccountDialog ()
		{
			Title = TranslationCatalog.GetString ("Enter an Apple ID and Password");
		}

		public bool CanEditUserName {
			get { return data.CanEditUserName; }
			set { data.CanEditUserName = value; }
		}

		public string UserName {
			get { return data.UserName; }
			set { data.UserName = value; }
		}

		public string Password {
			get { return data.Password; }
			set { data.Password = value; }
		}

		/// <summary>
		/// Right-aligns the text within a fixed width so both field captions line up against their
		/// entries.
		/// </summary>
		static Gtk.Label CreateLabel (string text)
		{
			var label = new Gtk.Label (text) {
				WidthRequest = 108,
			};
			label.SetAlignment (1, 0.5f);
			label.Show ();
			
			return label;
		}

		/// <summary>
		/// A null initial text becomes an empty entry; passing visible as false masks the typed
		/// characters for the password field.
		/// </summary>
		static Gtk.Entry CreateEntry (string text, bool visible)
		{
			var entry = new Gtk.Entry (text ?? String.Empty) {
				Visibility = visible,
				WidthRequest = 256,
			};
			entry.Show ();
			
			return entry;
		}

		protected override bool RunDefault ()
		{
			Gtk.Dialog dialog = null;
			
			try {
				dialog = new Gtk.Dialog (Title, TransientFor, Gtk.DialogFlags.Modal | Gtk.DialogFlags.DestroyWithParent) {
					HasSeparator = false,
					BorderWidth = 6,
				};
				
				dialog.Resizable = false;
				
				var cancel = new Gtk.Button (Gtk.Stock.Cancel) {
					CanDefault = true
				};
				
				// Starts enabled only when both values were already supplied, e.g. a prefilled
				// name with an empty password leaves OK disabled.
				var ok = new Gtk.Button (Gtk.Stock.Ok) {
					CanDefault = true,
					Sensitive = !String.IsNullOrEmpty (UserName) && !String.IsNullOrEmpty (Password),
				};
				
				cancel.Show ();
				ok.Show ();
				dialog.AddActionWidget (cancel, Gtk.ResponseType.Cancel);
				dialog.AddActionWidget (ok, Gtk.ResponseType.Ok);
				
				var label = new Gtk.Label (TranslationCatalog.GetString ("<b>Enter an Apple ID associated with an Apple Developer Program:</b>")) {
					UseMarkup = true,
					Xalign = 0,
					Xpad = 6,
				};
				
				label.Show ();
				dialog.VBox.PackStart (label, false, false, 0);
				
				label = new Gtk.Label (TranslationCatalog.GetString ("<span size=\"x-small\">Use of these Apple services is subject to your Apple Developer Program License Agreement.</span>")) {
					UseMarkup = true,
					Xalign = 0,
					Xpad = 6,
					Ypad = 3,
				};
				
				label.Show ();
				dialog.VBox.PackStart (label, false, false, 0);
				
				var table = new Gtk.Table (2, 2, false) {
					RowSpacing = 6,
					ColumnSpacing = 6,
					BorderWidth = 6,
				};
				
				table.Attach (CreateLabel (TranslationCatalog.GetString ("Apple ID:")), 0, 1, 0, 1, Gtk.AttachOptions.Fill, Gtk.AttachOptions.Fill, 0, 0);
				var userEntry = CreateEntry (UserName, true);
				table.Attach (userEntry, 1, 2, 0, 1, Gtk.AttachOptions.Expand | Gtk.AttachOptions.Fill, Gtk.AttachOptions.Fill, 0, 0);
				
				table.Attach (CreateLabel (TranslationCatalog.GetString ("Password:")), 0, 1, 1, 2, Gtk.AttachOptions.Fill, Gtk.AttachOptions.Fill, 0, 0);
				var passwdEntry = CreateEntry (Password, false);
				table.Attach (passwdEntry, 1, 2, 1, 2, Gtk.AttachOptions.Expand | Gtk.AttachOptions.Fill, Gtk.AttachOptions.Fill, 0, 0);
				
				table.Show ();
				
				// Making the name entry non-editable still shows its prefilled text, which is
				// returned unchanged on OK.
				userEntry.IsEditable = CanEditUserName;
				dialog.VBox.PackStart (table, true, true, 0);
				
				// Both Changed handlers apply the same rule so OK tracks whichever field was
				// edited last.
				userEntry.Changed += delegate {
					ok.Sensitive = !String.IsNullOrEmpty (userEntry.Text) && !String.IsNullOrEmpty (passwdEntry.Text);
				};
				
				userEntry.Activated += delegate {
					passwdEntry.GrabFocus ();
				};
				
				passwdEntry.Changed += delegate {
					ok.Sensitive = !String.IsNullOrEmpty (userEntry.Text) && !String.IsNullOrEmpty (passwdEntry.Text);
				};
				
				// Pressing Enter in the password field confirms only when OK is enabled; otherwise
				// it does nothing.
				passwdEntry.Activated += delegate {
					if (ok.Sensitive)
						dialog.Respond (Gtk.ResponseType.Ok);
				};
				
				dialog.DefaultResponse = Gtk.ResponseType.Cancel;
				
				var res = (Gtk.ResponseType) MessageService.RunCustomDialog (dialog, TransientFor);
				// Any response other than OK, including closing the window, returns false and
				// leaves the stored name and password untouched.
				if (res != Gtk.ResponseType.Ok)
					return false;
				
				Password = passwdEntry.Text;
				UserName = userEntry.Text;
				return true;
			} finally {
				// The dialog is null only if its constructor threw, so Destroy runs on every path
				// where a dialog exists.
				if (dialog != null)
					dialog.Destroy ();
			}
		}
	}
}
