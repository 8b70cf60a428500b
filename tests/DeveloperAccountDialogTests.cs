/*
 * Tests the Apple ID dialog by starting its modal run after queuing a one-shot idle callback,
 * which finds the only open Gtk dialog, records its responses and its destruction, picks out the
 * two entries and the OK button, and then runs the test's actions. A failure inside the callback
 * is stored and the dialog is answered with None, so the run returns and the failure is rethrown
 * on the test thread. Each test then checks what Run returned and which property values were
 * written back or kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using MonoDevelop.MacDev;
using Xunit;

// Runs the real dialog under X and acts on its widgets from inside its modal loop.
public class DeveloperAccountDialogTests
{
	Gtk.Dialog dialog;
	Gtk.Entry user, password;
	Gtk.Button ok;
	readonly List<Gtk.ResponseType> responses = new List<Gtk.ResponseType> ();
	bool destroyed;

	/// <summary>
	/// Returns the widget itself first, then walks every container depth first; a widget that isn't
	/// a container adds nothing more.
	/// </summary>
	static IEnumerable<Gtk.Widget> Descendants (Gtk.Widget widget)
	{
		var container = widget as Gtk.Container;
		return new[] { widget }.Concat (container == null ? new Gtk.Widget[0] : container.Children.SelectMany (Descendants));
	}

	bool Run (DeveloperAccountDialog account, Action act)
	{
		Gtk.Application.Init ();
		Exception error = null;
		GLib.Idle.Add (() => {
			// Single throws unless exactly one top-level dialog exists when the idle callback
			// runs.
			dialog = Gtk.Window.ListToplevels ().OfType<Gtk.Dialog> ().Single ();
			dialog.Response += (o, args) => responses.Add (args.ResponseId);
			dialog.Destroyed += delegate { destroyed = true; };
			try {
				var widgets = Descendants (dialog).ToList ();
				// The name entry is told from the password entry only by Visibility, since the
				// password entry hides its text.
				user = widgets.OfType<Gtk.Entry> ().Single (e => e.Visibility);
				password = widgets.OfType<Gtk.Entry> ().Single (e => !e.Visibility);
				ok = widgets.OfType<Gtk.Button> ().Single (b => b.Label == Gtk.Stock.Ok);
				Assert.Equal ("Enter an Apple ID and Password", dialog.Title);
				Assert.Subset (new HashSet<string> (widgets.OfType<Gtk.Label> ().Select (l => l.Text)), new HashSet<string> { "Apple ID:", "Password:" });
				act ();
			} catch (Exception e) {
				error = e;
				// Answering with None ends the modal loop, so account.Run returns and the stored
				// failure can surface instead of the test waiting forever.
				dialog.Respond (Gtk.ResponseType.None);
			}
			// Returning false removes the idle handler, so it runs only once.
			return false;
		});
		var result = account.Run ();
		if (error != null)
			ExceptionDispatchInfo.Capture (error).Throw ();
		Assert.True (destroyed);
		return result;
	}

	[Fact]
	public void OkWritesTypedNameAndPasswordBack ()
	{
		var account = new DeveloperAccountDialog { UserName = "me@example.com", CanEditUserName = true };
		Assert.True (Run (account, () => {
			Assert.Equal ("me@example.com", user.Text);
			Assert.Equal ("", password.Text);
			// OK stays insensitive until both fields are non-empty: typing "secret" enables it,
			// and clearing the name disables it again.
			Assert.False (ok.Sensitive);
			password.Text = "secret";
			Assert.True (ok.Sensitive);
			user.Text = "";
			Assert.False (ok.Sensitive);
			user.Text = "you@example.com";
			user.Activate ();
			Assert.True (dialog.Focus == password, "Enter in the name moves to the password");
			// With both fields filled, Enter in the password entry closes with OK, so Run returns
			// true and both typed values are written back.
			password.Activate ();
		}));
		Assert.Equal ("you@example.com", account.UserName);
		Assert.Equal ("secret", account.Password);
	}

	[Theory]
	[InlineData (Gtk.ResponseType.Cancel)]
	[InlineData (Gtk.ResponseType.DeleteEvent)]
	public void CancelOrCloseLeavesStoredValues (Gtk.ResponseType response)
	{
		// CanEditUserName is left unset here, and the test expects a read-only name entry.
		var account = new DeveloperAccountDialog { UserName = "me@example.com", Password = "secret" };
		Assert.False (Run (account, () => {
			Assert.True (ok.Sensitive);
			Assert.False (user.IsEditable);
			Assert.Equal ("me@example.com", user.Text);
			Assert.Equal ("secret", password.Text);
			password.Text = "";
			// Enter on an empty password must send no response, which the empty responses list
			// confirms.
			password.Activate ();
			Assert.Empty (responses);
			password.Text = "typed";
			// The typed password is discarded on cancel or close, and the stored values stay as
			// they were.
			dialog.Respond (response);
		}));
		Assert.Equal ("me@example.com", account.UserName);
		Assert.Equal ("secret", account.Password);
	}
}
