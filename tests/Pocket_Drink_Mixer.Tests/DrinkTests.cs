/*
 * Exercises the drink features of the main window against the drink database: the full list,
 * categories, search, update, new drinks, asking the bartender, choosing another database file and
 * the Utils.LoadDetails query. Most tests open the main window, pick menu items or set list
 * selections, and read back the detail boxes and lists that the selection handlers fill. Checks
 * that change data read it back either by reselecting a drink, so the form reloads it, or by
 * querying the table directly through Ui.Query. Bartender replies are waited for with Ui.WaitFor.
 * The unknown-drink test compares pixels against a picture it draws itself with
 * Utils.drawScreenImage.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Pocket_Drink_Mixer.Tests
{
	public class DrinkTests
	{
		/// <summary>
		/// Reads the text of a named text box on the form.
		/// </summary>
		static string Text(Form1 form, string textBox)
		{
			return Ui.Get<TextBox>(form, textBox).Text;
		}

		/// <summary>
		/// Returns a named list box's items as strings, in list order.
		/// </summary>
		static string[] Items(Form1 form, string listBox)
		{
			return Ui.Get<ListBox>(form, listBox).Items.Cast<string>().ToArray();
		}

		[Fact]
		public void FullDrinkList_PickShowsItsDetails()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// menuItem6 opens the full drink list at the top-left. Setting SelectedItem runs
				// the list's selection handler, which moves to the details panel and fills its
				// fields.
				Ui.Click(form, "menuItem6");
				Assert.Equal(Point.Empty, Ui.Get<Panel>(form, "panelDrinkList").Location);
				form.lstFullDrink.SelectedItem = "Margarita";

				Assert.Equal(Point.Empty, Ui.Get<Panel>(form, "panelDetails").Location);
				Assert.Equal("Margarita", Ui.Get<ListBox>(form, "lstDetails").SelectedItem);
				Assert.Equal(new[] { "Tequila", "Triple Sec", "Lime Juice", "Cocktail Glass" },
					new[] { Text(form, "txtIng1"), Text(form, "txtIng2"), Text(form, "txtIng3"), Text(form, "txtGlassType") });
				// The full-ingredient box holds the whole recipe line, while txtIng1 to txtIng3
				// and the glass box hold single names.
				Assert.Equal("1 1/2 oz tequila, 1/2 oz triple sec, 1 oz lime juice, salt", Text(form, "txtFullIng"));
				Assert.StartsWith("Rub the rim with lime", Text(form, "txtMix"));
				Ui.Close(form);
			});
		}

		[Fact]
		public void DrinksByCategory_ListsTheDrinksOfTheOnePicked()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// menuItem4 lists the categories. Picking one fills lstDetails with its drinks,
				// which are compared sorted so the order they are added in does not matter.
				Ui.Click(form, "menuItem4");
				Assert.Equal(new[] { "Cocktail", "Highball", "Lowball", "Shooter" }, Items(form, "lstAllCats"));
				Ui.Get<ListBox>(form, "lstAllCats").SelectedItem = "Highball";
				Assert.Equal(new[] { "Gin and Tonic", "Mojito", "Planter's Punch", "Screwdriver" },
					Items(form, "lstDetails").OrderBy(n => n));
				Ui.Close(form);
			});
		}

		[Fact]
		public void SearchDrinks_ByIngredientAndGlassThenPickAResult()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// menuItem5 opens the search. With only the ingredient set, rum matches two
				// drinks. Adding a glass keeps only the drinks that satisfy both, leaving Mojito.
				Ui.Click(form, "menuItem5");
				Ui.Get<TextBox>(form, "txtSearchIng").Text = "rum";
				Ui.Get<Button>(form, "butSearch").PerformClick();
				Assert.Equal(new[] { "Mojito", "Planter's Punch" }, Items(form, "lstDrinkNames"));

				Ui.Get<TextBox>(form, "txtSearchGlass").Text = "highball glass";
				Ui.Get<Button>(form, "butSearch").PerformClick();
				Assert.Equal(new[] { "Mojito" }, Items(form, "lstDrinkNames"));

				// Picking a result loads its details, so its first ingredient appears in txtIng1.
				Ui.Get<ListBox>(form, "lstDrinkNames").SelectedItem = "Mojito";
				Assert.Equal("Rum", Text(form, "txtIng1"));
				Ui.Close(form);
			});
		}

		[Fact]
		public void SearchDrinks_NameWithAQuoteIsFoundAnEmptySearchIsRefused()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				Ui.Click(form, "menuItem5");
				// The name is typed in lower case and holds an apostrophe, yet it still finds the
				// stored name.
				Ui.Get<TextBox>(form, "txtSearchDrinkName").Text = "planter's punch";
				Ui.Get<Button>(form, "butSearch").PerformClick();
				Assert.Equal(new[] { "Planter's Punch" }, Items(form, "lstDrinkNames"));

				// Name and ingredient must both hold.
				Ui.Get<TextBox>(form, "txtSearchIng").Text = "vodka";
				Ui.Get<Button>(form, "butSearch").PerformClick();
				Assert.Empty(Items(form, "lstDrinkNames"));

				// With name and ingredient cleared and the glass never set in this test, the
				// search has no criteria and is refused with a message.
				Ui.Get<TextBox>(form, "txtSearchDrinkName").Text = "";
				Ui.Get<TextBox>(form, "txtSearchIng").Text = "";
				Assert.Equal("Error: Please enter something to search for.",
					Ui.MessageOf(() => Ui.Get<Button>(form, "butSearch").PerformClick()));
				Ui.Close(form);
			});
		}

		[Fact]
		public void UpdateDrink_ChangesTheDrinkLastShown()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// Before any drink has been shown there is nothing to update, so the button only
				// reports an error.
				Assert.Equal("Error: You need to choose the drink name first.",
					Ui.MessageOf(() => Ui.Get<Button>(form, "butUpdate").PerformClick()));

				form.lstFullDrink.SelectedItem = "Screwdriver";
				// The trailing space is dropped on save, as the reload below shows. A successful
				// update also hides the details panel.
				Ui.Get<TextBox>(form, "txtIng3").Text = "Orange Peel ";
				Ui.Get<Button>(form, "butUpdate").PerformClick();
				Assert.False(Ui.Get<Panel>(form, "panelDetails").Visible);

				// Picking another drink and then Screwdriver again reloads its fields from the
				// database. This proves the change was stored and the other ingredients were kept.
				form.lstFullDrink.SelectedItem = "Mojito";
				form.lstFullDrink.SelectedItem = "Screwdriver";
				Assert.Equal("Orange Peel", Text(form, "txtIng3"));
				Assert.Equal("Vodka", Text(form, "txtIng1"));
				Ui.Close(form);
			});
		}

		[Fact]
		public void CreateNewDrink_StoresItWithItsTypeAndJoinsTheList()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				Ui.Click(form, "mnuCreateNewDrink");
				ComboBox glass = Ui.Get<ComboBox>(form, "cboDrinkGlass");
				ComboBox type = Ui.Get<ComboBox>(form, "cboDrinkType");
				// Each combo starts with a placeholder whose leading space sorts it first. Glasses
				// are compared sorted; types are compared in their list order.
				Assert.Equal(new[] { " Glass Type...", "Cocktail Glass", "Highball Glass", "Hurricane Glass",
					"Old Fashioned Glass", "Shot Glass" }, glass.Items.Cast<string>().OrderBy(g => g));
				Assert.Equal(new[] { " Drink Type...", "Cocktail", "Highball", "Lowball", "Shooter" }, type.Items.Cast<string>());

				Ui.Get<TextBox>(form, "txtNewName").Text = "Zombie";
				Ui.Get<TextBox>(form, "txtNewIng1").Text = "Rum";
				Ui.Get<TextBox>(form, "txtNewFullIng").Text = "1 oz rum, 1 oz lime juice";
				Ui.Get<TextBox>(form, "txtNewInstuctions").Text = "Shake with ice.";
				glass.SelectedItem = "Hurricane Glass";
				type.SelectedItem = "Highball";
				Ui.Get<Button>(form, "butNewDrink").PerformClick();

				Assert.Contains("Zombie", form.lstFullDrink.Items.Cast<string>());
				// Read straight from the table: Highball, at index 2 of the type list, is stored
				// as 2, the unused second instruction as Blank and favorites as No.
				Assert.Equal("2|Blank|No", Ui.Query(Utils.init().getDbLocation(),
					"SELECT drinkType || '|' || instructions2 || '|' || favorites FROM tblDrinks WHERE drinkName = @name", "@name", "Zombie"));
				form.lstFullDrink.SelectedItem = "Zombie";
				// The unfilled second ingredient shows as Blank. The mix box ends with a space
				// where the empty second instruction would follow.
				Assert.Equal(new[] { "Rum", "Blank", "Hurricane Glass", "Shake with ice. " },
					new[] { Text(form, "txtIng1"), Text(form, "txtIng2"), Text(form, "txtGlassType"), Text(form, "txtMix") });
				Ui.Close(form);
			});
		}

		[Fact]
		public void CreateNewDrink_NeedsNameGlassAndType()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				Ui.Click(form, "mnuCreateNewDrink");
				Button save = Ui.Get<Button>(form, "butNewDrink");
				// Checks run in the order name, glass, type, and each failure stops the save, so
				// filling one field at a time brings up the next message. SelectedIndex 1 is the
				// first glass past the placeholder.
				Assert.Equal("Error: You need to name your drink.", Ui.MessageOf(() => save.PerformClick()));
				Ui.Get<TextBox>(form, "txtNewName").Text = "Zombie";
				Assert.Equal("Error: You need to pick a glass type.", Ui.MessageOf(() => save.PerformClick()));
				Ui.Get<ComboBox>(form, "cboDrinkGlass").SelectedIndex = 1;
				Assert.Equal("Error: You need to pick a drink type.", Ui.MessageOf(() => save.PerformClick()));
				// None of the refused attempts added the drink to the list.
				Assert.DoesNotContain("Zombie", form.lstFullDrink.Items.Cast<string>());
				Ui.Close(form);
			});
		}

		[Fact]
		public void AskTheBartender_ByLiquorOrByDrinkName()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				TextBox ask = Ui.Get<TextBox>(form, "txtAsk");
				// The reply comes after the click, so the test waits until lstDetails holds the
				// two vodka drinks before checking them and the details panel position.
				ask.Text = "anything with vodka?";
				Ui.Get<Button>(form, "butAsk").PerformClick();
				Ui.WaitFor(() => Items(form, "lstDetails").Length == 2);
				Assert.Equal(new[] { "Cosmopolitan", "Screwdriver" }, Items(form, "lstDetails"));
				Assert.Equal(Point.Empty, Ui.Get<Panel>(form, "panelDetails").Location);

				// The details screen hides the ask box until Main Screen brings it back.
				Ui.Click(form, "menuItem10");
				// A drink name in the question loads that one drink; its first ingredient, Rum,
				// signals the load is done.
				ask.Text = "how do i make a mojito?";
				Ui.Get<Button>(form, "butAsk").PerformClick();
				Ui.WaitFor(() => Text(form, "txtIng1") == "Rum");
				Assert.Equal(new[] { "Mojito" }, Items(form, "lstDetails"));
				Ui.Close(form);

				// The time told is the time when asked, not when the replies were first set; the
				// time here shows seconds, so one second later tells.
				CultureInfo culture = (CultureInfo)CultureInfo.CurrentCulture.Clone();
				// A short time pattern with seconds makes two times a second apart differ.
				culture.DateTimeFormat.ShortTimePattern = "HH:mm:ss";
				Thread.CurrentThread.CurrentCulture = culture;
				Translator t = Translator.init();
				t.setResponse();
				// The sleep puts more than a second between the first setResponse and the ask, so
				// a reply fixed at setup time would show an older time than the one asked.
				Thread.Sleep(1100);
				string asked = t.getTime();
				t.setResponse();
				string reply = t.getResponse("What time is it?");
				// The clock can roll over between getTime and getResponse, so either reading is
				// accepted.
				Assert.Contains(reply, new[] { "Oh, it's \n" + asked, "Oh, it's \n" + t.getTime() });
			});
		}

		[Fact]
		public void AskTheBartender_AnUnknownDrinkIsNotKnown()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				Ui.AfterBlink(form);
				Ui.Get<TextBox>(form, "txtAsk").Text = "zombie?";
				Ui.Get<Button>(form, "butAsk").PerformClick();
				// The expected reply picture is drawn the same way the form draws it, then polled
				// for until the form's picture is pixel-equal.
				Bitmap sorry = Drawn("Sorry I don't \nknow that one.");
				PictureBox picture = Ui.Get<PictureBox>(form, "pictureBox1");
				Ui.WaitFor(() => Same(sorry, (Bitmap)picture.Image));
				// An unknown drink leaves the details panel where it was instead of moving it to
				// the top.
				Assert.False(Ui.Get<Panel>(form, "panelDetails").Top == 0);
				Ui.Close(form);
			});
		}

		/// <summary>
		/// The main picture with s written on it, as Form1.blankQuestion draws it.
		/// </summary>
		static Bitmap Drawn(string s)
		{
			// Loads from the form's own resources the main picture and the frame image passed to
			// drawScreenImage.
			ResourceManager resources = new ResourceManager(typeof(Form1));
			PictureBox picture = new PictureBox();
			picture.Image = (Bitmap)resources.GetObject("pictureBox1.Image");
			Image frame = (Image)resources.GetObject("resource12");
			// The drawn result is read back from picture.Image after the call.
			Utils.init().drawScreenImage(s, ref picture, ref frame, 162, 240, 0, 0);
			return (Bitmap)picture.Image;
		}

		static bool Same(Bitmap a, Bitmap b)
		{
			// Sizes are compared first, so pixel arrays of different shapes are never compared
			// element by element.
			return a.Size == b.Size && Pixels(a).SequenceEqual(Pixels(b));
		}

		static int[] Pixels(Bitmap b)
		{
			// Locking as 32bpp ARGB gives four bytes per pixel, so rows have no padding and each
			// pixel fits exactly one int. A 3x2 bitmap, for example, copies into 6 ints.
			BitmapData data = b.LockBits(new Rectangle(Point.Empty, b.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
			int[] pixels = new int[b.Width * b.Height];
			Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
			// The bits are unlocked only after the copy, so the bitmap is back to normal before it
			// is compared again.
			b.UnlockBits(data);
			return pixels;
		}

		[Fact]
		public void ManageDataBase_ShowsThePathAndLocateChoosesAnother()
		{
			Ui.Run(() =>
			{
				Form1 form = Ui.OpenMainWindow();
				// menuItem8 shows the database screen, whose path box holds the current location.
				Ui.Click(form, "menuItem8");
				TextBox path = Ui.Get<TextBox>(form, "txtDatabasePath");
				Assert.Equal(Utils.init().getDbLocation(), path.Text);

				// A fresh copy with B-52 renamed Zombie lets the test tell which file the form
				// reads.
				string other = Ui.NewDatabaseCopy();
				Ui.Query(other, "UPDATE tblDrinks SET drinkName = @name WHERE drinkName = 'B-52'", "@name", "Zombie");
				// Ui.ChooseFile answers the file dialog opened by buttLocate with the copy's path.
				// The choice is shown and written to DBLoc.txt in the application folder.
				Ui.ChooseFile(() => Ui.Get<Button>(form, "buttLocate").PerformClick(), other);
				Assert.Equal(other, path.Text);
				Assert.Equal(other, File.ReadAllText(Path.Combine(Ui.AppDir, "DBLoc.txt")));
				Ui.Close(form);

				// A new main window reads the saved location, so its list comes from the renamed
				// copy.
				Form1 again = new Form1();
				again.Show();
				Ui.WaitFor(() => again.lstFullDrink.Items.Count > 0);
				Assert.Contains("Zombie", again.lstFullDrink.Items.Cast<string>());
				Assert.DoesNotContain("B-52", again.lstFullDrink.Items.Cast<string>());
				Ui.Close(again);
			});
		}

		[Fact]
		public void Start_WithAMissingDatabaseSaysSo()
		{
			Ui.Run(() =>
			{
				Utils ut = Utils.init();
				// Points the stored location at a file that does not exist before the form is
				// built.
				ut.setDbLocation(Path.Combine(Path.GetTempPath(), "no-such-drinks.sdf"));
				ut.createDbLocation();
				Form1 form = null;
				// The constructor reports the missing file but still returns, so the form exists
				// and is disposed afterwards.
				string message = Ui.MessageOf(() => form = new Form1());
				Assert.StartsWith("Error: Your database can not be found. Check the location", message);
				form.Dispose();
			});
		}

		[Fact]
		public void LoadDetails_ShowsABlankSecondInstructionAsEmptyAndTellsWhetherAnyRowMatched()
		{
			Ui.Run(() =>
			{
				// Works on a copy of the database. The boxes are bare controls, passed by ref as
				// LoadDetails requires.
				Ui.UseDatabaseCopy();
				ListBox box = new ListBox();
				TextBox ing1 = new TextBox(), ing2 = new TextBox(), ing3 = new TextBox(), full = new TextBox(),
					mix = new TextBox(), glass = new TextBox();
				Utils ut = Utils.init();
				// With the last argument true, the word is matched as a drink name, here in lower
				// case. The mix text is the first instruction plus a space, with the blank second
				// instruction showing as empty.
				Assert.True(ut.LoadDetails(ref box, ref ing1, ref ing2, ref ing3, ref full, ref mix, ref glass, "margarita", true));
				Assert.Equal("Rub the rim with lime and dip it in salt. Shake with ice and strain into the glass. ", mix.Text);

				// No row matches, so the call returns false and the fields keep the margarita
				// values.
				Assert.False(ut.LoadDetails(ref box, ref ing1, ref ing2, ref ing3, ref full, ref mix, ref glass, "Zombie", true));
				Assert.Equal("Tequila", ing1.Text);

				// By liquor every match is listed, and the last row read fills the fields.
				Assert.True(ut.LoadDetails(ref box, ref ing1, ref ing2, ref ing3, ref full, ref mix, ref glass, "gin", false));
				// Margarita is left in the box from the first call and Zombie added nothing; the
				// gin matches are appended after it.
				Assert.Equal(new[] { "Margarita", "Martini", "Gin and Tonic" }, box.Items.Cast<string>());
				Assert.Equal("Tonic Water", ing2.Text);
			});
		}
	}
}
