/*
 * Checks start-up and the main window's general menus. The start test runs the application's own
 * entry point, which shows the splash form and then the main window inside its own message loop. A
 * Forms timer polls the open forms from inside that loop and records what it sees. Once the drink
 * list has loaded and a blink has passed, it closes the main window so the entry point returns and
 * the recorded values can be asserted. The other tests open the main window through Ui and check
 * the picture button, the clear-results toggle, navigation, exit and the about box.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Pocket_Drink_Mixer.Tests
{
	public class StartTests
	{
		/// <summary>
		/// Every drink in the database the tests start from, in the order the full list shows them.
		/// </summary>
		public static readonly string[] ShippedDrinks = { "B-52", "Cosmopolitan", "Gin and Tonic", "Margarita",
			"Martini", "Mojito", "Old Fashioned", "Planter's Punch", "Screwdriver" };

		[Fact]
		public void Start_SplashThenMainWindowAtScreenSizeWithFullDrinkList()
		{
			Ui.Run(() =>
			{
				Ui.UseDatabaseCopy();
				bool splashShown = false, splashStillShown = true, eyeShut = false;
				string[] drinks = null;
				Size size = Size.Empty;
				DateTime end = DateTime.Now.AddSeconds(30);
				// Forms timer ticks run on the thread whose message loop Main starts, so the
				// handler can read and close the forms directly.
				Timer timer = new Timer();
				timer.Interval = 20;
				timer.Tick += delegate
				{
					// OpenForms is copied first because closing a form inside the loop would
					// change the collection being walked.
					foreach (Form f in new ArrayList(Application.OpenForms))
					{
						if (f is startupFrm && f.Visible) splashShown = true;
						Form1 main = f as Form1;
						if (main == null || !main.Visible) continue;
						// Closes the window between two blinks, once the list is in.
						if (!Ui.Get<bool>(main, "eyeState")) eyeShut = true;
						else if (eyeShut && main.lstFullDrink.Items.Count > 0)
						{
							timer.Stop();
							drinks = main.lstFullDrink.Items.Cast<string>().ToArray();
							size = main.ClientSize;
							// Read just before closing, because the splash must already be gone by
							// the time the list is ready.
							splashStillShown = Application.OpenForms.OfType<startupFrm>().Any(s => s.Visible);
							main.Close();
						}
					}
					// After 30 seconds the loop is ended anyway, so a start that never loads fails
					// the asserts instead of hanging.
					if (DateTime.Now > end) Application.Exit();
				};
				timer.Start();
				// Main is non-public and static, so it is called by reflection. It returns only
				// when the message loop ends.
				typeof(startupFrm).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
				timer.Dispose();

				Assert.True(splashShown);
				Assert.Equal(ShippedDrinks, drinks);
				Assert.Equal(new Size(240, 268), size);
				Assert.False(splashStillShown);
			});
		}

		[Fact]
		public void MainScreen_BlinksAndThePictureButtonAsksAgainAndAgain()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				Ui.AfterBlink(form);
				Control boobButton = Ui.Get<Control>(form, "boobButton");
				Assert.True(boobButton.Visible);
				// Each click draws its two question frames on a thread of its own; the data slot
				// it takes is freed, so a second click works too.
				Ui.Call(form, "boobButton_Click", boobButton, EventArgs.Empty);
				Ui.Call(form, "boobButton_Click", boobButton, EventArgs.Empty);
				// Waits 4.5 seconds before closing the form, so the drawing threads started by
				// both clicks have run.
				DateTime framesDrawn = DateTime.Now.AddSeconds(4.5);
				Ui.WaitFor(() => DateTime.Now > framesDrawn);
				Ui.Close(form);
			});
		}

		[Fact]
		public void FileAndNavigation_ClearResultsMainScreenAndExit()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				ListBox details = Ui.Get<ListBox>(form, "lstDetails");
				form.lstFullDrink.SelectedItem = "Mojito";
				Ui.Click(form, "mnuClearResults");
				// mnuClearResults toggles. After the first click it is unchecked and results pile
				// up, so picking Martini adds it below Mojito.
				Assert.False(Ui.Get<MenuItem>(form, "mnuClearResults").Checked);
				form.lstFullDrink.SelectedItem = "Martini";
				Assert.Equal(new[] { "Mojito", "Martini" }, details.Items.Cast<string>());

				// Clicking again empties the results list and the detail fields.
				Ui.Click(form, "mnuClearResults");
				Assert.Empty(details.Items);
				Assert.Equal("", Ui.Get<TextBox>(form, "txtIng1").Text);

				// menuItem10 returns to the main screen, hiding details and showing the ask panel.
				// menuItem2 then closes the window, which may end up disposed or only hidden.
				Ui.Click(form, "menuItem10");
				Assert.False(Ui.Get<Panel>(form, "panelDetails").Visible);
				Assert.True(Ui.Get<Panel>(form, "panelAsk").Visible);

				Ui.AfterBlink(form);
				Ui.Click(form, "menuItem2");
				Assert.True(form.IsDisposed || !form.Visible);
			});
		}

		[Fact]
		public void HelpAbout_ShowsTheAboutText()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// The about box is captured as a message, and only its opening is checked.
				string about = Ui.MessageOf(() => Ui.Click(form, "mnuAbout"));
				Assert.StartsWith("About: Pocket Drink Mixer", about);
				Ui.Close(form);
			});
		}
	}
}
