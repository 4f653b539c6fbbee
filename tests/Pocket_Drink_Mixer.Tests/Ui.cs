using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pocket_Drink_Mixer.Tests
{
	/// <summary>
	/// Runs the program's forms as its UI thread does, for the tests.
	/// </summary>
	static class Ui
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		public static readonly string AppDir = Path.GetDirectoryName(typeof(Utils).Assembly.Location);

		/// <summary>
		/// Runs body on a new thread of its own, the UI thread of one test, and rethrows what it threw.
		/// A body still running after two minutes fails the test, so a window left waiting stops only
		/// its own test.
		/// </summary>
		public static void Run(Action body)
		{
			ExceptionDispatchInfo failure = null;
			Thread t = new Thread(() =>
			{
				try { body(); }
				catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); }
			});
			t.SetApartmentState(ApartmentState.STA);
			t.IsBackground = true;
			t.Start();
			if (!t.Join(TimeSpan.FromMinutes(2))) throw new TimeoutException("The test's window was still waiting after two minutes.");
			if (failure != null) failure.Throw();
		}

		/// <summary>
		/// A fresh copy of the shipped database, stored in DBLoc.txt as Manage Data Base stores it.
		/// </summary>
		public static void UseDatabaseCopy()
		{
			Utils ut = Utils.init();
			ut.setDbLocation(NewDatabaseCopy());
			ut.createDbLocation();
		}

		public static string NewDatabaseCopy()
		{
			string copy = Path.Combine(Path.GetTempPath(), "pdm-" + Guid.NewGuid().ToString("N") + ".sdf");
			File.Copy(Path.Combine(AppDir, "pDrinkMixer.sdf"), copy);
			return copy;
		}

		/// <summary>
		/// The main window as startMainForm and timer1_Tick open it, on a fresh copy of the
		/// database, once startDataLoad has filled the full drink list.
		/// </summary>
		public static Form1 OpenMainWindow()
		{
			UseDatabaseCopy();
			Form1 form = new Form1();
			form.Show();
			WaitFor(() => form.lstFullDrink.Items.Count > 0);
			return form;
		}

		/// <summary>
		/// Waits, on a main window, until the blink loop has just drawn its second frame: it then
		/// sleeps 4 s, in which it calls nothing.
		/// </summary>
		public static void AfterBlink(Form1 form)
		{
			WaitFor(() => !Get<bool>(form, "eyeState"));
			WaitFor(() => Get<bool>(form, "eyeState"));
		}

		/// <summary>
		/// Closes a main window between two blinks; Form1_Closed ends the blink loop.
		/// </summary>
		public static void Close(Form1 form)
		{
			AfterBlink(form);
			form.Close();
			Application.DoEvents();
		}

		public static void WaitFor(Func<bool> done)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!done())
			{
				if (DateTime.Now > end) throw new TimeoutException("The window never got there.");
				Application.DoEvents();
				Thread.Sleep(5);
			}
		}

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, Members).GetValue(o);
		}

		public static void Call(object o, string method, params object[] args)
		{
			o.GetType().GetMethod(method, Members).Invoke(o, args);
		}

		public static void Click(Form1 form, string menuItem)
		{
			Get<MenuItem>(form, menuItem).PerformClick();
		}

		/// <summary>
		/// Runs act and closes the message box that it opens, now or while the window is pumped;
		/// returns the box's caption and text as "caption: text".
		/// </summary>
		public static string MessageOf(Action act)
		{
			string seen = null;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.GetType().Name == "MessageBoxForm" && seen == null)
					{
						seen = f.Text + ": " + Get<string>(f, "msgbox_text");
						f.Close();
					}
				}
			};
			timer.Start();
			act();
			WaitFor(() => seen != null);
			timer.Dispose();
			return seen;
		}

		/// <summary>
		/// Runs act and picks file in the open-file dialog that it opens. Mono's dialog starts in the
		/// folder it last showed (kept in ~/.mono/mwf_config), or in ~/Desktop once that folder is gone;
		/// with no ~/Desktop it refuses every file in a message box that would leave the test waiting.
		/// So the dialog is first sent to the file's folder, as a user would, then the file is picked.
		/// </summary>
		public static void ChooseFile(Action act, string file)
		{
			string[] typed = { Path.GetDirectoryName(file), file };
			int step = 0;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.Text != "Open" || step == typed.Length) continue;
					string text = typed[step++];
					foreach (Control c in f.Controls)
						if (c.GetType() == typeof(ComboBox) && c.Text == "") c.Text = text;
					foreach (Control c in f.Controls)
						if (c is Button && c.Text == "Open") ((Button)c).PerformClick();
				}
			};
			timer.Start();
			act();
			timer.Dispose();
		}

		/// <summary>
		/// One value straight from a database file, for what no screen shows.
		/// </summary>
		public static object Query(string db, string sql, string name, object value)
		{
			using (SqliteConnection conn = new SqliteConnection("Data Source=" + db))
			{
				conn.Open();
				SqliteCommand cmd = conn.CreateCommand();
				cmd.CommandText = sql;
				cmd.Parameters.Add(new SqliteParameter(name, value));
				return cmd.ExecuteScalar();
			}
		}
	}
}
