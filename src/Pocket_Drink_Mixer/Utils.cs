/*
 * Holds database access and drawing helpers for the drink-mixer app, shared through init, though
 * callers may also create their own instances. Every query method opens a new SQL Server CE
 * connection to the current database path and closes it before returning. Call getDbFile before
 * other database calls if the path stored in DBLoc.txt should replace the default path beside the
 * executable. LoadDetails records the id of the last row it read, and updateDrink uses that id to
 * pick the row to change.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;

namespace Pocket_Drink_Mixer
{
	/// <summary>
	/// Summary description for Utils.
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Shared instance returned by init.
		/// </summary>
		private static Utils ut = null;
		/// <summary>
		/// Cached first-ingredient values, filled on the first LoadboozType call and reused after
		/// that.
		/// </summary>
		private Hashtable boozType;
		/// <summary>
		/// Directory of the running assembly; the default database path and the DBLoc.txt path are
		/// built from it.
		/// </summary>
		private static string strAppDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
		/// <summary>
		/// Id of the last row read by LoadDetails. updateDrink changes this row, so it must follow
		/// a LoadDetails call that found a drink.
		/// </summary>
		private int drinkId;
		/// <summary>
		/// Type value from the last row read by LoadDetails.
		/// </summary>
		private int drinkTypeId;

		/// <summary>
		/// Current database path. getDbFile and setDbLocation replace this default.
		/// </summary>
		private string dataBaseName = strAppDir + "\\pDrinkMixer.sdf";

		private SqlCeConnection ssceconn = null;
		private string PASSWORD = "YOUR_DB_PASSWORD";
		/// <summary>
		/// Text file whose first line holds the database path.
		/// </summary>
		private string fileName = strAppDir + "\\DBLoc.txt";

		private string TBL_DRINK = "tblDrinks";
		private string TBL_DRINK_TYPE = "tblDrinkType";
		private string COL_DRINK_NAME = "drinkName";
		private string COL_DRINK_TYPE = "drinkType";
		private string COL_DRINK_GLASS = "drinkglass";
		private string COL_ING1 = "ing1";
		private string COL_ING2 = "ing2";
		private string COL_ING3 = "ing3";
		private string COL_INGREDIENTS = "ingredients";
		private string COL_INSTRUCTIONS = "instructions";
		private string COL_INSTRUCTIONS2 = "instructions2";
		private string COL_FAVORITES = "favorites";
		
		public Utils()
		{
		}

		public static Utils init()
		{
			if(ut == null)
			{
				ut = new Utils();
			}
			return ut;
		}

		/// <summary>
		/// Overwrites DBLoc.txt with the current path as UTF-8 bytes. GetBytes does not emit a
		/// byte-order mark, so the file holds just the path.
		/// </summary>
		public void createDbLocation()
		{
			using(FileStream fs = File.Create(fileName))
			{
				//Add some text to file
				Byte[] info = new
					UTF8Encoding(true).GetBytes(getDbLocation());
				fs.Write(info, 0, info.Length);
			}
		}

		/// <summary>
		/// If DBLoc.txt exists, its first line becomes the database path used by every later
		/// connection. Otherwise the file is created holding the current default path. Either way
		/// the database path is returned.
		/// </summary>
		public string getDbFile()
		{
			string dbFile = getDbLocation();
			if (!File.Exists(fileName)) 
			{
                createDbLocation();
			}else
			{
				using(StreamReader sr = File.OpenText(fileName))
				{
					// ReadLine returns null for an empty file, and that null then becomes the
					// database path.
					dbFile = sr.ReadLine();
				}

				setDbLocation(dbFile);
			}
			return dbFile;

		}

		public void setDbLocation(string loc)
		{
			dataBaseName = loc;
		}

		public string getDbLocation()
		{
			return dataBaseName;
		}

		private void openConn()
		{
			// The connection string is built from the path at call time, so a setDbLocation change
			// applies from the next query on.
			ssceconn = new SqlCeConnection("Data Source = " + getDbLocation() + "; Password="+PASSWORD);
			ssceconn.Open();
		}

		private void closeConn()
		{
			ssceconn.Close();
		}

		private static void addParam(SqlCeCommand cmd, string name, string value)
		{
			// Null values are bound as empty strings, so a missing field is stored as empty text.
			cmd.Parameters.Add(new SqlCeParameter(name, value == null ? "" : value));
		}

		/// <summary>
		/// Scales img into the width-by-height rectangle at the given corner and draws it directly
		/// onto the PictureBox's current image, which must be non-null. The ref parameters are
		/// never reassigned.
		/// </summary>
		public void drawScreenImage(ref PictureBox pic, ref Image img, int height, int width, int Xxcord, int Ycord)
		{
			Point ulCorner = new Point(Xxcord, Ycord);
			Bitmap bmp = new Bitmap(img);

			Image imgBig = pic.Image;
			Graphics g = Graphics.FromImage(imgBig);
			Rectangle srcRect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			Rectangle destRect = new Rectangle(ulCorner.X, ulCorner.Y, width, height);
			g.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);
			g.Dispose();
			bmp.Dispose();
		}
		
		public void drawScreenImage(string s, ref PictureBox pic, ref Image img, int height, int width, int Xxcord, int Ycord)
		{
			Point ulCorner = new Point(Xxcord, Ycord);
			Bitmap bmp = new Bitmap(img);

			Image imgBig = pic.Image;
			Graphics g = Graphics.FromImage(imgBig);
			Rectangle srcRect = new Rectangle(0, 0, bmp.Width, bmp.Height);
			Rectangle destRect = new Rectangle(ulCorner.X, ulCorner.Y, width, height);
			Font fnt = new Font("Tahoma", 10.0F, FontStyle.Bold);
			SolidBrush brsh = new SolidBrush(Color.Black);

			g.DrawImage(bmp, destRect, srcRect, GraphicsUnit.Pixel);
			// The text is drawn at the fixed point (118, 10), whatever coordinates are passed in.
			g.DrawString(s, fnt, brsh, 118, 10);
			g.Dispose();
			bmp.Dispose();
			fnt.Dispose();
			brsh.Dispose();
		}
			
			
		public Bitmap MakeBitmap(ref Image img)
		{
			return new Bitmap(img);
		}

		/// <summary>
		/// Doubles each single quote so the text can sit inside a SQL string literal. The replacing
		/// and replace arguments are not used.
		/// </summary>
		public string subStringMe(string theValue, string replacing, string replace)
		{
			string newWord = theValue.Replace("'", "''");
			return newWord;
		}

		public void LoadData(ref ListBox listbox, string sql)
		{
			openConn();
			SqlCeCommand cmd = ssceconn.CreateCommand();                
			cmd.CommandText = sql;
			// The statement is executed once here with no result read, and again by ExecuteReader
			// to read the rows.
			cmd.ExecuteNonQuery();
			SqlCeDataReader reader = cmd.ExecuteReader();
			// Raises the calling thread's priority to Highest, and it stays there after this
			// method returns.
			Thread.CurrentThread.Priority = ThreadPriority.Highest;
			while (reader.Read())
			{
				// Only the first column is read, so the query's first selected column must be
				// text.
				string s = reader.GetString(0);
				listbox.Items.Add(s);
			}
			reader.Close();
			closeConn();
		}

		public Hashtable LoadboozType()
		{
			string sql = "Select DISTINCT ing1 from tblDrinks order by ing1 asc";
			if(boozType == null)
			{
					boozType = new Hashtable();
					openConn();
					SqlCeCommand cmd = ssceconn.CreateCommand();                
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
					SqlCeDataReader reader = cmd.ExecuteReader();
					while (reader.Read())
					{
						// Each first ingredient is stored lowercased, as both key and value.
						string s = reader.GetString(0).ToLower();
						boozType.Add(s, s);
					}
					closeConn();
			}
			return boozType;
		}

		public void LoadData(ref ComboBox box, string sql)
		{
			openConn();
			SqlCeCommand cmd = ssceconn.CreateCommand();                
			cmd.CommandText = sql;
			cmd.ExecuteNonQuery();
			SqlCeDataReader reader = cmd.ExecuteReader();
			while (reader.Read())
			{
				string s = reader.GetString(0);
				box.Items.Add(s);
			}
			reader.Close();
			closeConn();
		}

		/// <summary>
		/// Fills the controls from rows whose drink name equals where or, when isDrinkName is
		/// false, whose three ingredient columns are tested with LIKE against where; any wildcards
		/// must be supplied by the caller. Each drink name is added to box once, and the text boxes
		/// end up showing the last row read. Returns whether any row matched.
		/// </summary>
		public bool LoadDetails(ref ListBox box, ref TextBox ing1,ref TextBox ing2,
			ref TextBox ing3,ref TextBox FullIng, ref TextBox Mix, ref TextBox GlassType,
			string where, bool isDrinkName)
		{
			bool drinkExists = false;
			string sql = "";
				if(isDrinkName)
				{
					sql = "Select * from tblDrinks where drinkName = @where order by drinkName ASC";
				}else
				{
					//boozTypeSelected
					sql = "Select * from tblDrinks where ing1 like @where1 or ";
					sql += "ing2 like @where2 or ing3 like @where3";
				}
				openConn();
				SqlCeCommand cmd = ssceconn.CreateCommand();                
				cmd.CommandText = sql;
				if(isDrinkName)
				{
					addParam(cmd, "@where", where);
				}else
				{
					addParam(cmd, "@where1", where);
					addParam(cmd, "@where2", where);
					addParam(cmd, "@where3", where);
				}
				cmd.ExecuteNonQuery();
				SqlCeDataReader reader = cmd.ExecuteReader();
				while (reader.Read())
				{
					drinkExists = true;
					// Column positions are fixed: 0 id, 1 name, 2 type, 3 glass, 4 to 6
					// ingredients, 7 full list, 8 and 9 instructions. The table's column order
					// must match.
					drinkId = reader.GetInt32(0);
					drinkTypeId = reader.GetInt32(2);
					string s = reader.GetString(1);
					string gls = reader.GetString(3);
					string ingred1 = reader.GetString(4);
					string ingred2 = reader.GetString(5);
					string ingred3 = reader.GetString(6);
					string fullIngred = reader.GetString(7);
					string preps = reader.GetString(8);
					string prep2 = reader.GetString(9);

					if(!box.Items.Contains(s))
					{
						box.Items.Add(s);
					}
					ing1.Text = ingred1;
					ing2.Text = ingred2; 
					ing3.Text = ingred3;
					FullIng.Text = fullIngred;
					// A second instruction stored as "Blank", in any letter case, is shown as
					// nothing. For example, "Shake" with "blank" shows "Shake ".
					if(prep2.ToUpper().Equals(("blank").ToUpper()))
					{
						prep2 = "";
					}
					Mix.Text = preps + " " + prep2;
					GlassType.Text = gls;
				}
				closeConn();
			
			return drinkExists;
		}

		/// <summary>
		/// Changes only the drink last loaded by LoadDetails. The type, second-instruction and
		/// favorites columns are left as they are.
		/// </summary>
		public void updateDrink(string drinkName, string ing1, string ing2, string ing3, 
			string fullIng, string instuctions, string glass)
		{
			openConn();	
			SqlCeCommand cmd = ssceconn.CreateCommand();                
			cmd.CommandText = "UPDATE " + TBL_DRINK + " SET " + COL_DRINK_NAME
				+ "=@drinkName, " + COL_DRINK_GLASS + "=@glass, "
				+ COL_ING1 + "=@ing1, " + COL_ING2 + "=@ing2, "
				+ COL_ING3 + "=@ing3, " + COL_INGREDIENTS + "=@fullIng, "
				+ COL_INSTRUCTIONS + "=@instructions WHERE id=" + drinkId;
			addParam(cmd, "@drinkName", drinkName);
			addParam(cmd, "@glass", glass);
			addParam(cmd, "@ing1", ing1);
			addParam(cmd, "@ing2", ing2);
			addParam(cmd, "@ing3", ing3);
			addParam(cmd, "@fullIng", fullIng);
			addParam(cmd, "@instructions", instuctions);
			cmd.ExecuteNonQuery();
			closeConn();
		}


		public void insertIntoDatabase(string drinkName, string ing1, string ing2, string ing3, 
			string fullIng, string instuctions, string glass, string drinkType)
		{
			openConn();
			// Finds the id of the named type. If several rows match, the last one read wins; if
			// none match, typeId stays 0.
			String sql = "SELECT drinkId from tblDrinkType WHERE drinkType=@drinkType";
            int typeId = 0;
            SqlCeCommand cmd = ssceconn.CreateCommand();
            cmd.CommandText = sql;
            addParam(cmd, "@drinkType", drinkType);
            cmd.ExecuteNonQuery();
            SqlCeDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                typeId = reader.GetInt32(0);
            }
			// New rows get "Blank" as the second instruction, which LoadDetails later hides, and
			// "No" for favorites.
			string insertData = "@drinkName,"+ typeId +",@glass,@ing1,@ing2,@ing3,@fullIng,@instructions,'Blank','No'";
				
			SqlCeCommand cmd2 = ssceconn.CreateCommand();                
			cmd2.CommandText = "INSERT INTO " + TBL_DRINK + " ("
				+ COL_DRINK_NAME + "," + COL_DRINK_TYPE + "," + COL_DRINK_GLASS + "," + COL_ING1 + ","
				+ COL_ING2 +"," + COL_ING3 +","
				+ COL_INGREDIENTS + "," + COL_INSTRUCTIONS + "," + COL_INSTRUCTIONS2
				+ "," + COL_FAVORITES + ") VALUES (" + insertData + ")";
			addParam(cmd2, "@drinkName", drinkName);
			addParam(cmd2, "@glass", glass);
			addParam(cmd2, "@ing1", ing1);
			addParam(cmd2, "@ing2", ing2);
			addParam(cmd2, "@ing3", ing3);
			addParam(cmd2, "@fullIng", fullIng);
			addParam(cmd2, "@instructions", instuctions);
			cmd2.ExecuteNonQuery();
			closeConn();	
		}
	}
}
