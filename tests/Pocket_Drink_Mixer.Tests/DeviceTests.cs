/*
 * Drives the main window on the UI thread through the Ui helper to check the edit menu, the
 * text-box context menu and the soft input panel, plus one plain check of WinAPIException's
 * message. Each UI test opens a fresh main window, acts on named controls, asserts on text,
 * selection, clipboard or layout, and closes the window before returning. Edit commands act on
 * whichever field has focus, so each test focuses a box before clicking. With no field tracked,
 * the commands answer with an error message instead of acting.
 */
using System;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using OpenNETCF.WinAPI;
using Xunit;

namespace Pocket_Drink_Mixer.Tests
{
	public class DeviceTests
	{
		/// <summary>
		/// The clipboard is shared between steps: the phrase copied from txtAsk is what the
		/// context-menu paste later puts into the search-name box, so the steps must run in this
		/// order.
		/// </summary>
		[Fact]
		public void Edit_CutCopyPasteAndSelectAllOnTheFocusedField()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				TextBox ask = Ui.Get<TextBox>(form, "txtAsk");
				ask.Focus();
				ask.Text = "vodka martini";
				Ui.Click(form, "mnuSelectAll");
				Assert.Equal(ask.Text.Length, ask.SelectionLength);
				Ui.Click(form, "mnuCopy");
				Assert.Equal("vodka martini", Clipboard.GetText());
				// Cut after select-all empties the box but leaves the whole phrase on the
				// clipboard for the paste that follows.
				Ui.Click(form, "mnuCut");
				Assert.Equal("", ask.Text);
				Ui.Click(form, "mnuPaste");
				Assert.Equal("vodka martini", ask.Text);

				TextBox name = Ui.Get<TextBox>(form, "txtSearchDrinkName");
				name.Focus();
				Ui.Get<MenuItem>(form, "mnuContextPaste").PerformClick();
				Assert.Equal("vodka martini", name.Text);
				Ui.Get<MenuItem>(form, "mnuContextSelAll").PerformClick();
				Assert.Equal(name.Text.Length, name.SelectionLength);
				Ui.Close(form);
			});
		}

		[Fact]
		public void Edit_PasteInsertsAtTheCursorCutTakesJustTheSelection()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				TextBox ask = Ui.Get<TextBox>(form, "txtAsk");
				ask.Focus();
				ask.Text = "gin and tonic";
				// Selecting from 4 for 4 covers "and " in "gin and tonic", so the cut leaves "gin
				// tonic" and puts "and " on the clipboard.
				ask.Select(4, 4);
				Ui.Click(form, "mnuCut");
				Assert.Equal("gin tonic", ask.Text);
				Assert.Equal("and ", Clipboard.GetText());

				// The selection stays; the text goes in before it.
				ask.Select(4, 5);
				// Paste puts "and " in at position 4 without replacing the selected "tonic", which
				// gives "gin and tonic" again.
				Ui.Click(form, "mnuPaste");
				Assert.Equal("gin and tonic", ask.Text);

				// A cut with nothing selected leaves the text unchanged.
				ask.Select(3, 0);
				Ui.Click(form, "mnuCut");
				Assert.Equal("gin and tonic", ask.Text);
				Ui.Close(form);
			});
		}

		[Fact]
		public void Edit_WithNoFieldFocusedRefuses()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// Clearing what ActiveElm holds as active makes paste and copy answer with the
				// error messages below instead of acting.
				ActiveElm.init().setActive(null);
				Assert.Equal("Clipboard Error: Sorry you can not paste here.", Ui.MessageOf(() => Ui.Click(form, "mnuPaste")));
				Assert.Equal("Clipboard Error: You can not copy that.", Ui.MessageOf(() => Ui.Click(form, "mnuCopy")));
				Ui.Close(form);
			});
		}

		[Fact]
		public void InputPanel_FieldsRaiseItAndPanelsMoveAboveIt()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				InputPanel ip = Ui.Get<InputPanel>(form, "ip");
				Panel ask = Ui.Get<Panel>(form, "panelAsk");
				Control byCatButton = Ui.Get<Control>(form, "byCatButton");
				// The panel starts switched off, so the assertion after focusing proves that the
				// field turned it on.
				ip.Enabled = false;

				Ui.Get<TextBox>(form, "txtAsk").Focus();
				// With the panel up, panelAsk moves to 269 - 28 - 80 and the category button
				// hides. Turning the panel off returns panelAsk to 238 and shows the button again.
				Assert.True(ip.Enabled);
				Assert.Equal(269 - 28 - 80, ask.Top);
				Assert.False(byCatButton.Visible);

				// The user puts the keyboard away.
				ip.Enabled = false;
				Assert.Equal(238, ask.Top);
				Assert.True(byCatButton.Visible);

				Ui.Get<TextBox>(form, "txtMix").Focus();
				// The details and new-drink panels shift to -80 while the panel is up and go back
				// to 0 once it is off.
				Assert.Equal(-80, Ui.Get<Panel>(form, "panelDetails").Top);
				ip.Enabled = false;
				Assert.Equal(0, Ui.Get<Panel>(form, "panelDetails").Top);

				Ui.Click(form, "mnuCreateNewDrink");
				Ui.Get<TextBox>(form, "txtNewInstuctions").Focus();
				Assert.Equal(-80, Ui.Get<Panel>(form, "panelNew").Top);
				Ui.Close(form);
			});
		}

		[Fact]
		public void WinAPIException_GivesTheMessageThenTheErrorText()
		{
			// Win32 error 5 is access denied. The exception joins the given message and that error
			// text with a space and keeps the code in Win32Error.
			WinAPIException e = new WinAPIException("Could not open the file.", 5);
			Assert.Equal("Could not open the file. Access denied", e.Message);
			Assert.Equal(5, e.Win32Error);
		}
	}
}
