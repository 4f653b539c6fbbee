/*
 * Main window of a drink recipe app for Windows CE. It has a picture home screen with three image
 * buttons and an ask box, plus panels for categories, search, the full list, drink details, a
 * new-drink form and the database path. Each panel is moved to the top-left and brought to the
 * front when chosen, and hideAllScreens hides them all again. Data work goes through the Utils
 * instance ut, which fills list and combo boxes from SQL text built here. Background threads load
 * the drink list at start, loop the home-screen animation until keepLooping is cleared, play
 * question frames and check asked words, and each hands its drawing to the UI thread through
 * Invoke.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlServerCe;
using System.Resources ;
using System.IO;
using Microsoft.WindowsCE.Forms;

namespace Pocket_Drink_Mixer
{
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Resources.ResourceManager resources2; 
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.ImageList imageList2;		
		private System.Windows.Forms.Panel panelCat;
		private System.Windows.Forms.Panel panelDrinkList;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.Panel panelSearch;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.Panel panelDataBase;

		private System.Windows.Forms.PictureBox pictureBox5;

		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.Windows.Forms.ListBox lstAllCats;
		public System.Windows.Forms.ListBox lstFullDrink;
		private System.Windows.Forms.ListBox lstDrinkNames;
		private System.Windows.Forms.TextBox txtSearchGlass;
		private System.Windows.Forms.TextBox txtSearchDrinkName;
		private System.Windows.Forms.TextBox txtSearchIng;
		private System.Windows.Forms.TextBox txtDatabasePath;
		private System.Windows.Forms.Button buttLocate;
		private System.Windows.Forms.Button butSearch;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.Panel panelDetails;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem mnuCreateNewDrink;
		private System.Windows.Forms.PictureBox pictureBox7;
		private System.Windows.Forms.Panel panelNew;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.ComboBox cboDrinkGlass;
		private System.Windows.Forms.ListBox lstDetails;
		private System.Windows.Forms.TextBox txtIng3;
		private System.Windows.Forms.TextBox txtIng2;
		private System.Windows.Forms.TextBox txtIng1;
		private System.Windows.Forms.TextBox txtMix;
		private System.Windows.Forms.TextBox txtFullIng;
		private System.Windows.Forms.TextBox txtGlassType;
		private System.Windows.Forms.ComboBox cboDrinkType;
		private System.Windows.Forms.Button butNewDrink;
		private System.Windows.Forms.TextBox txtNewInstuctions;
		private System.Windows.Forms.TextBox txtNewFullIng;
		private System.Windows.Forms.TextBox txtNewIng2;
		private System.Windows.Forms.TextBox txtNewIng3;
		private System.Windows.Forms.TextBox txtNewIng1;
		private System.Windows.Forms.TextBox txtNewName;
		private Microsoft.WindowsCE.Forms.InputPanel ip;
		private System.Windows.Forms.TextBox txtAsk;
		private System.Windows.Forms.Button butAsk;
		private PictureButton boobButton;
		private PictureButton byCatButton;
		private System.Windows.Forms.Panel panelAsk;
		private System.Windows.Forms.MenuItem menuItem13;
		private System.Windows.Forms.MenuItem mnuCopy;
		private System.Windows.Forms.MenuItem mnuPaste;
		private System.Windows.Forms.MenuItem mnuCut;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem mnuSelectAll;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem mnuContextPaste;
		private System.Windows.Forms.MenuItem mnuContextSelAll;
		private System.Windows.Forms.MenuItem mnuClearResults;
		private System.Windows.Forms.Button butUpdate;

		private ActiveElm ae;
		
		/// <summary>
		/// Which blink frame startTimer draws next: true draws r6, after which the loop sleeps 75
		/// ms; false draws r7, after which it sleeps 4 s.
		/// </summary>
		private bool eyeState=true;
		/// <summary>
		/// Read by startLoop at the end of each pass; Form1_Closed and the Exit menu clear it so
		/// that thread ends.
		/// </summary>
		private bool keepLooping=true;
		private Utils ut=null;
		/// <summary>
		/// Set by the question, ask and message paths; the next pass of startLoop sleeps an extra
		/// 10 s and then clears it, so the blink frames do not replace a drawn message right away.
		/// </summary>
		private bool isQuestion=false;
		/// <summary>
		/// The lowercased question after Translator.removeHowDoYouMake, used by checkWords as a
		/// drink name when no word of the question is a key from ut.LoadboozType.
		/// </summary>
		private string askedDrinkName="";
		/// <summary>
		/// False when Translator answered with its fallback text; checkWords then shows its
		/// not-known message if no details load.
		/// </summary>
		private bool hasResponse=false;
		/// <summary>
		/// Resource names of the overlay frames: r6 and r7 alternate in the blink loop, r8 and r9
		/// are the two question frames, and r12 is the frame blankQuestion writes text on.
		/// </summary>
		private string r6="resource6";
		private string r7="resource7";
		private string r8="resource8";
		private string r9="resource9";
		private string r12="resource12";
		/// <summary>
		/// Set by text boxes low on the new-drink and details panels; tells
		/// inputPanel_EnabledChanged to lift those panels above the soft keyboard once.
		/// </summary>
		private bool isIP=false;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// startUpData calls Invoke, which needs the window handle; on the device it exists
			// from construction, on the desktop it is made here.
			CreateHandle();

			// The load thread only calls Invoke, so startDataLoad runs on the UI thread; it uses
			// ut, which is assigned below, and the UI thread handles that Invoke only after it
			// leaves this constructor.
			System.Threading.Thread dataLoad=new System.Threading.Thread(new System.Threading.ThreadStart(startUpData));
			dataLoad.Start();

			ut=Utils.init();
			// The three menu buttons stack at x 67 in 25-pixel steps (y 166, 191, 216), matching
			// the 173 by 25 size of imageList2; each takes an image pair from it, the even index
			// as normal and the next as pressed.
			byCatButton=new PictureButton();
			byCatButton.Parent=this;
			byCatButton.Bounds= new Rectangle( 67,166,173,25);
			Image i=imageList2.Images[0];
			byCatButton.BackgroundImage=ut.MakeBitmap( ref i );
			i=imageList2.Images[1];
			byCatButton.PressedImage=ut.MakeBitmap( ref i );
			byCatButton.Click += new EventHandler( byCatButton_Click );
			byCatButton.BringToFront();

			
			PictureButton searchButton=new PictureButton();
			searchButton.Parent=this;
			searchButton.Bounds= new Rectangle( 67,191,173,25);
			i=imageList2.Images[2];
			searchButton.BackgroundImage=ut.MakeBitmap( ref i );
			i=imageList2.Images[3];
			searchButton.PressedImage=ut.MakeBitmap( ref i );
			searchButton.Click += new EventHandler( searchButton_Click );
			searchButton.BringToFront();
			
			
			PictureButton fullDrinkButton=new PictureButton();
			fullDrinkButton.Parent=this;
			fullDrinkButton.Bounds= new Rectangle( 67,216,173,25);
			i=imageList2.Images[4];
			fullDrinkButton.BackgroundImage=ut.MakeBitmap( ref i );
			i=imageList2.Images[5];
			fullDrinkButton.PressedImage=ut.MakeBitmap( ref i );
			fullDrinkButton.Click += new EventHandler( fullDrinkButton_Click );
			fullDrinkButton.BringToFront();


			// boobButton gets only a background image from resource10, so OnPaint draws that image
			// whether it is pressed or not.
			boobButton=new PictureButton();
			boobButton.Parent=this;
			boobButton.Bounds= new Rectangle( 70,114,85,34);
			
			resources2 = new ResourceManager( typeof( Form1 )) ; 
			i = (Image)resources2.GetObject("resource10");
			boobButton.BackgroundImage=ut.MakeBitmap( ref i );
			boobButton.Click += new EventHandler( boobButton_Click );
			boobButton.BringToFront();
		}
		/// <summary>
		/// A control that paints a stored image in place of a standard button face, switching to
		/// PressedImage while the pointer is down and drawing any Text centered on top.
		/// </summary>
		public class PictureButton : Control 
		{ 
			private bool pressed=false;
			private Image backgroundImage;

			public Image BackgroundImage
			{
				get 
				{
					return backgroundImage;
				}
				set 
				{ 
					backgroundImage=value;
				}
			}
			private Image pressedImage;

			public Image PressedImage
			{
				get 
				{
					return pressedImage;
				}
				set 
				{ 
					pressedImage=value;
				}
			}
			protected override void OnMouseDown(MouseEventArgs e)
			{
				pressed=true;
				// Invalidate makes OnPaint run again with the new pressed state.
				Invalidate();
				base.OnMouseDown(e);
			}
			protected override void OnMouseUp(MouseEventArgs e)
			{
				pressed=false;
				Invalidate();
				base.OnMouseUp(e);
			}
			protected override void OnPaint(PaintEventArgs e)
			{
				// Falls back to backgroundImage when no pressed image has been set.
				if(pressed && pressedImage!=null)
				{
					e.Graphics.DrawImage(pressedImage, 0, 0);
				}
				else
				{
					e.Graphics.DrawImage(backgroundImage, 0, 0);
				}
				// Centering example: in a 173 by 25 control, text measuring 73 by 13 is drawn at
				// (50, 6).
				if(Text.Length > 0)
				{
					SizeF size = e.Graphics.MeasureString(Text,Font);					
					e.Graphics.DrawString(Text,Font,new SolidBrush(ForeColor),(ClientSize.Width-size.Width)/2,(ClientSize.Height-size.Height)/2);
				}
				base.OnPaint (e);
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources2 = new System.Resources.ResourceManager(typeof(Form1));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuClearResults = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.mnuCut = new System.Windows.Forms.MenuItem();
			this.mnuCopy = new System.Windows.Forms.MenuItem();
			this.mnuPaste = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.mnuSelectAll = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.mnuCreateNewDrink = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.panelCat = new System.Windows.Forms.Panel();
			this.lstAllCats = new System.Windows.Forms.ListBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.panelDrinkList = new System.Windows.Forms.Panel();
			this.lstFullDrink = new System.Windows.Forms.ListBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.imageList2 = new System.Windows.Forms.ImageList();
			this.panelSearch = new System.Windows.Forms.Panel();
			this.lstDrinkNames = new System.Windows.Forms.ListBox();
			this.txtSearchGlass = new System.Windows.Forms.TextBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.mnuContextPaste = new System.Windows.Forms.MenuItem();
			this.mnuContextSelAll = new System.Windows.Forms.MenuItem();
			this.txtSearchDrinkName = new System.Windows.Forms.TextBox();
			this.txtSearchIng = new System.Windows.Forms.TextBox();
			this.butSearch = new System.Windows.Forms.Button();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.panelDataBase = new System.Windows.Forms.Panel();
			this.buttLocate = new System.Windows.Forms.Button();
			this.txtDatabasePath = new System.Windows.Forms.TextBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.panelDetails = new System.Windows.Forms.Panel();
			this.butUpdate = new System.Windows.Forms.Button();
			this.lstDetails = new System.Windows.Forms.ListBox();
			this.txtGlassType = new System.Windows.Forms.TextBox();
			this.txtIng3 = new System.Windows.Forms.TextBox();
			this.txtIng2 = new System.Windows.Forms.TextBox();
			this.txtIng1 = new System.Windows.Forms.TextBox();
			this.txtMix = new System.Windows.Forms.TextBox();
			this.txtFullIng = new System.Windows.Forms.TextBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.panelNew = new System.Windows.Forms.Panel();
			this.cboDrinkType = new System.Windows.Forms.ComboBox();
			this.butNewDrink = new System.Windows.Forms.Button();
			this.txtNewInstuctions = new System.Windows.Forms.TextBox();
			this.txtNewFullIng = new System.Windows.Forms.TextBox();
			this.txtNewIng2 = new System.Windows.Forms.TextBox();
			this.txtNewIng3 = new System.Windows.Forms.TextBox();
			this.cboDrinkGlass = new System.Windows.Forms.ComboBox();
			this.txtNewIng1 = new System.Windows.Forms.TextBox();
			this.txtNewName = new System.Windows.Forms.TextBox();
			this.pictureBox7 = new System.Windows.Forms.PictureBox();
			this.txtAsk = new System.Windows.Forms.TextBox();
			this.butAsk = new System.Windows.Forms.Button();
			this.panelAsk = new System.Windows.Forms.Panel();
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem13);
			this.mainMenu1.MenuItems.Add(this.menuItem3);
			this.mainMenu1.MenuItems.Add(this.menuItem12);
			this.menuItem1.MenuItems.Add(this.menuItem2);
			this.menuItem1.MenuItems.Add(this.menuItem7);
			this.menuItem1.MenuItems.Add(this.menuItem8);
			this.menuItem1.MenuItems.Add(this.mnuClearResults);
			this.menuItem1.Text = "File";
			this.menuItem2.Text = "Exit";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			this.menuItem7.Text = "-";
			this.menuItem8.Text = "Manage Data Base";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			this.mnuClearResults.Checked = true;
			this.mnuClearResults.Text = "Clear Result Everytime";
			this.mnuClearResults.Click += new System.EventHandler(this.mnuClearResults_Click);
			this.menuItem13.MenuItems.Add(this.mnuCut);
			this.menuItem13.MenuItems.Add(this.mnuCopy);
			this.menuItem13.MenuItems.Add(this.mnuPaste);
			this.menuItem13.MenuItems.Add(this.menuItem14);
			this.menuItem13.MenuItems.Add(this.mnuSelectAll);
			this.menuItem13.Text = "Edit";
			this.mnuCut.Text = "Cut";
			this.mnuCut.Click += new System.EventHandler(this.mnuCut_Click);
			this.mnuCopy.Text = "Copy";
			this.mnuCopy.Click += new System.EventHandler(this.mnuCopy_Click);
			this.mnuPaste.Text = "Paste";
			this.mnuPaste.Click += new System.EventHandler(this.mnuPaste_Click);
			this.menuItem14.Text = "-";
			this.mnuSelectAll.Text = "Select All";
			this.mnuSelectAll.Click += new System.EventHandler(this.mnuSelectAll_Click);
			this.menuItem3.MenuItems.Add(this.mnuCreateNewDrink);
			this.menuItem3.MenuItems.Add(this.menuItem11);
			this.menuItem3.MenuItems.Add(this.menuItem4);
			this.menuItem3.MenuItems.Add(this.menuItem5);
			this.menuItem3.MenuItems.Add(this.menuItem6);
			this.menuItem3.MenuItems.Add(this.menuItem9);
			this.menuItem3.MenuItems.Add(this.menuItem10);
			this.menuItem3.Text = "Navigation";
			this.mnuCreateNewDrink.Text = "Create New Drink";
			this.mnuCreateNewDrink.Click += new System.EventHandler(this.mnuCreateNewDrink_Click);
			this.menuItem11.Text = "-";
			this.menuItem4.Text = "Drinks by Category";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			this.menuItem5.Text = "Search Drinks";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			this.menuItem6.Text = "Full Drink List";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			this.menuItem9.Text = "-";
			this.menuItem10.Text = "Main Screen";
			this.menuItem10.Click += new System.EventHandler(this.menuItem10_Click);
			this.menuItem12.MenuItems.Add(this.mnuAbout);
			this.menuItem12.Text = "Help";
			this.mnuAbout.Text = "About";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			this.pictureBox1.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(252, 268);
			this.panelCat.Controls.Add(this.lstAllCats);
			this.panelCat.Controls.Add(this.pictureBox2);
			this.panelCat.Location = new System.Drawing.Point(252, 0);
			this.panelCat.Size = new System.Drawing.Size(248, 276);
			this.lstAllCats.Location = new System.Drawing.Point(16, 40);
			this.lstAllCats.Size = new System.Drawing.Size(208, 198);
			this.lstAllCats.SelectedIndexChanged += new System.EventHandler(this.lstAllCats_SelectedIndexChanged);
			this.pictureBox2.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox2.Image")));
			this.pictureBox2.Size = new System.Drawing.Size(244, 272);
			this.panelDrinkList.Controls.Add(this.lstFullDrink);
			this.panelDrinkList.Controls.Add(this.pictureBox3);
			this.panelDrinkList.Location = new System.Drawing.Point(332, 0);
			this.panelDrinkList.Size = new System.Drawing.Size(240, 272);
			this.lstFullDrink.Location = new System.Drawing.Point(16, 40);
			this.lstFullDrink.Size = new System.Drawing.Size(208, 198);
			this.lstFullDrink.SelectedIndexChanged += new System.EventHandler(this.lstFullDrink_SelectedIndexChanged);
			this.pictureBox3.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox3.Image")));
			this.pictureBox3.Size = new System.Drawing.Size(244, 268);
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource1"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource2"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource3"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource4"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource5"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource6"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource7"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource8"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource9"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource10"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource11"))));
			this.imageList2.Images.Add(((System.Drawing.Bitmap)(resources2.GetObject("resource12"))));
			this.imageList2.ImageSize = new System.Drawing.Size(173, 25);
			this.panelSearch.Controls.Add(this.lstDrinkNames);
			this.panelSearch.Controls.Add(this.txtSearchGlass);
			this.panelSearch.Controls.Add(this.txtSearchDrinkName);
			this.panelSearch.Controls.Add(this.txtSearchIng);
			this.panelSearch.Controls.Add(this.butSearch);
			this.panelSearch.Controls.Add(this.pictureBox4);
			this.panelSearch.Location = new System.Drawing.Point(8, 288);
			this.panelSearch.Size = new System.Drawing.Size(244, 272);
			this.lstDrinkNames.Location = new System.Drawing.Point(16, 44);
			this.lstDrinkNames.Size = new System.Drawing.Size(112, 198);
			this.lstDrinkNames.SelectedIndexChanged += new System.EventHandler(this.lstDrinkNames_SelectedIndexChanged);
			this.txtSearchGlass.ContextMenu = this.contextMenu1;
			this.txtSearchGlass.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtSearchGlass.Location = new System.Drawing.Point(136, 144);
			this.txtSearchGlass.Size = new System.Drawing.Size(88, 20);
			this.txtSearchGlass.Text = "";
			this.txtSearchGlass.GotFocus += new System.EventHandler(this.txtSearchGlass_GotFocus);
			this.contextMenu1.MenuItems.Add(this.mnuContextPaste);
			this.contextMenu1.MenuItems.Add(this.mnuContextSelAll);
			this.mnuContextPaste.Text = "Paste";
			this.mnuContextPaste.Click += new System.EventHandler(this.mnuContextPaste_Click);
			this.mnuContextSelAll.Text = "Select All";
			this.mnuContextSelAll.Click += new System.EventHandler(this.mnuContextSelAll_Click);
			this.txtSearchDrinkName.ContextMenu = this.contextMenu1;
			this.txtSearchDrinkName.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtSearchDrinkName.Location = new System.Drawing.Point(136, 104);
			this.txtSearchDrinkName.Size = new System.Drawing.Size(88, 20);
			this.txtSearchDrinkName.Text = "";
			this.txtSearchDrinkName.GotFocus += new System.EventHandler(this.txtSearchDrinkName_GotFocus);
			this.txtSearchIng.ContextMenu = this.contextMenu1;
			this.txtSearchIng.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtSearchIng.Location = new System.Drawing.Point(136, 64);
			this.txtSearchIng.Size = new System.Drawing.Size(88, 20);
			this.txtSearchIng.Text = "";
			this.txtSearchIng.GotFocus += new System.EventHandler(this.txtSearchIng_GotFocus);
			this.butSearch.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butSearch.Location = new System.Drawing.Point(136, 168);
			this.butSearch.Size = new System.Drawing.Size(88, 20);
			this.butSearch.Text = "Search";
			this.butSearch.Click += new System.EventHandler(this.button1_Click);
			this.pictureBox4.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox4.Image")));
			this.pictureBox4.Size = new System.Drawing.Size(244, 272);
			this.menuItem16.Text = "-";
			this.menuItem15.Text = "Paste";
			this.panelDataBase.Controls.Add(this.buttLocate);
			this.panelDataBase.Controls.Add(this.txtDatabasePath);
			this.panelDataBase.Controls.Add(this.pictureBox5);
			this.panelDataBase.Location = new System.Drawing.Point(252, 284);
			this.panelDataBase.Size = new System.Drawing.Size(244, 272);
			this.buttLocate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.buttLocate.Location = new System.Drawing.Point(128, 72);
			this.buttLocate.Size = new System.Drawing.Size(88, 20);
			this.buttLocate.Text = "Locate";
			this.buttLocate.Click += new System.EventHandler(this.buttLocate_Click);
			this.txtDatabasePath.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtDatabasePath.Location = new System.Drawing.Point(20, 47);
			this.txtDatabasePath.Size = new System.Drawing.Size(200, 20);
			this.txtDatabasePath.Text = "";
			this.txtDatabasePath.GotFocus += new System.EventHandler(this.txtDatabasePath_GotFocus);
			this.pictureBox5.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox5.Image")));
			this.pictureBox5.Size = new System.Drawing.Size(244, 272);
			this.panelDetails.Controls.Add(this.butUpdate);
			this.panelDetails.Controls.Add(this.lstDetails);
			this.panelDetails.Controls.Add(this.txtGlassType);
			this.panelDetails.Controls.Add(this.txtIng3);
			this.panelDetails.Controls.Add(this.txtIng2);
			this.panelDetails.Controls.Add(this.txtIng1);
			this.panelDetails.Controls.Add(this.txtMix);
			this.panelDetails.Controls.Add(this.txtFullIng);
			this.panelDetails.Controls.Add(this.pictureBox6);
			this.panelDetails.Location = new System.Drawing.Point(508, 280);
			this.panelDetails.Size = new System.Drawing.Size(248, 288);
			this.butUpdate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butUpdate.Location = new System.Drawing.Point(144, 13);
			this.butUpdate.Size = new System.Drawing.Size(84, 20);
			this.butUpdate.Text = "Update";
			this.butUpdate.Click += new System.EventHandler(this.butUpdate_Click);
			this.lstDetails.Location = new System.Drawing.Point(28, 40);
			this.lstDetails.Size = new System.Drawing.Size(108, 72);
			this.lstDetails.SelectedIndexChanged += new System.EventHandler(this.lstDetails_SelectedIndexChanged);
			this.txtGlassType.ContextMenu = this.contextMenu1;
			this.txtGlassType.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtGlassType.Location = new System.Drawing.Point(128, 232);
			this.txtGlassType.Text = "";
			this.txtGlassType.GotFocus += new System.EventHandler(this.txtGlassType_GotFocus);
			this.txtIng3.ContextMenu = this.contextMenu1;
			this.txtIng3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtIng3.Location = new System.Drawing.Point(144, 92);
			this.txtIng3.Size = new System.Drawing.Size(84, 20);
			this.txtIng3.Text = "";
			this.txtIng3.GotFocus += new System.EventHandler(this.txtIng3_GotFocus);
			this.txtIng2.ContextMenu = this.contextMenu1;
			this.txtIng2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtIng2.Location = new System.Drawing.Point(144, 65);
			this.txtIng2.Size = new System.Drawing.Size(84, 20);
			this.txtIng2.Text = "";
			this.txtIng2.GotFocus += new System.EventHandler(this.txtIng2_GotFocus);
			this.txtIng1.ContextMenu = this.contextMenu1;
			this.txtIng1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtIng1.Location = new System.Drawing.Point(144, 40);
			this.txtIng1.Size = new System.Drawing.Size(84, 20);
			this.txtIng1.Text = "";
			this.txtIng1.GotFocus += new System.EventHandler(this.txtIng1_GotFocus);
			this.txtMix.ContextMenu = this.contextMenu1;
			this.txtMix.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtMix.Location = new System.Drawing.Point(28, 173);
			this.txtMix.Multiline = true;
			this.txtMix.Size = new System.Drawing.Size(200, 56);
			this.txtMix.Text = "";
			this.txtMix.GotFocus += new System.EventHandler(this.txtMix_GotFocus);
			this.txtFullIng.ContextMenu = this.contextMenu1;
			this.txtFullIng.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtFullIng.Location = new System.Drawing.Point(28, 115);
			this.txtFullIng.Multiline = true;
			this.txtFullIng.Size = new System.Drawing.Size(200, 56);
			this.txtFullIng.Text = "";
			this.txtFullIng.GotFocus += new System.EventHandler(this.txtFullIng_GotFocus);
			this.pictureBox6.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox6.Image")));
			this.pictureBox6.Size = new System.Drawing.Size(244, 276);
			this.openFileDialog1.Filter = "Accepted files (*sdf)|*.sdf";
			this.panelNew.Controls.Add(this.cboDrinkType);
			this.panelNew.Controls.Add(this.butNewDrink);
			this.panelNew.Controls.Add(this.txtNewInstuctions);
			this.panelNew.Controls.Add(this.txtNewFullIng);
			this.panelNew.Controls.Add(this.txtNewIng2);
			this.panelNew.Controls.Add(this.txtNewIng3);
			this.panelNew.Controls.Add(this.cboDrinkGlass);
			this.panelNew.Controls.Add(this.txtNewIng1);
			this.panelNew.Controls.Add(this.txtNewName);
			this.panelNew.Controls.Add(this.pictureBox7);
			this.panelNew.Location = new System.Drawing.Point(408, 0);
			this.panelNew.Size = new System.Drawing.Size(248, 272);
			this.cboDrinkType.Items.Add(" Drink Type...");
			this.cboDrinkType.Location = new System.Drawing.Point(128, 44);
			this.cboDrinkType.Size = new System.Drawing.Size(96, 22);
			this.butNewDrink.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butNewDrink.Location = new System.Drawing.Point(128, 16);
			this.butNewDrink.Size = new System.Drawing.Size(96, 16);
			this.butNewDrink.Text = "Save";
			this.butNewDrink.Click += new System.EventHandler(this.butNewDrink_Click);
			this.txtNewInstuctions.ContextMenu = this.contextMenu1;
			this.txtNewInstuctions.Location = new System.Drawing.Point(16, 188);
			this.txtNewInstuctions.Multiline = true;
			this.txtNewInstuctions.Size = new System.Drawing.Size(208, 56);
			this.txtNewInstuctions.Text = "Mixing Instructions";
			this.txtNewInstuctions.GotFocus += new System.EventHandler(this.txtNewInstuctions_GotFocus);
			this.txtNewFullIng.ContextMenu = this.contextMenu1;
			this.txtNewFullIng.Location = new System.Drawing.Point(16, 128);
			this.txtNewFullIng.Multiline = true;
			this.txtNewFullIng.Size = new System.Drawing.Size(208, 56);
			this.txtNewFullIng.Text = "Full Ingredients";
			this.txtNewFullIng.GotFocus += new System.EventHandler(this.txtNewFullIng_GotFocus);
			this.txtNewIng2.ContextMenu = this.contextMenu1;
			this.txtNewIng2.Location = new System.Drawing.Point(128, 72);
			this.txtNewIng2.Size = new System.Drawing.Size(96, 22);
			this.txtNewIng2.Text = "Ingredients 2";
			this.txtNewIng2.GotFocus += new System.EventHandler(this.txtNewIng2_GotFocus);
			this.txtNewIng3.ContextMenu = this.contextMenu1;
			this.txtNewIng3.Location = new System.Drawing.Point(128, 100);
			this.txtNewIng3.Size = new System.Drawing.Size(96, 22);
			this.txtNewIng3.Text = "Ingredients 3";
			this.txtNewIng3.GotFocus += new System.EventHandler(this.txtNewIng3_GotFocus);
			this.cboDrinkGlass.Items.Add(" Glass Type...");
			this.cboDrinkGlass.Location = new System.Drawing.Point(16, 100);
			this.cboDrinkGlass.Size = new System.Drawing.Size(104, 22);
			this.txtNewIng1.ContextMenu = this.contextMenu1;
			this.txtNewIng1.Location = new System.Drawing.Point(16, 72);
			this.txtNewIng1.Size = new System.Drawing.Size(104, 22);
			this.txtNewIng1.Text = "Ingredients 1";
			this.txtNewIng1.GotFocus += new System.EventHandler(this.txtNewIng1_GotFocus);
			this.txtNewName.ContextMenu = this.contextMenu1;
			this.txtNewName.Location = new System.Drawing.Point(16, 44);
			this.txtNewName.Size = new System.Drawing.Size(104, 22);
			this.txtNewName.Text = "Name";
			this.txtNewName.GotFocus += new System.EventHandler(this.txtNewName_GotFocus);
			this.pictureBox7.Image = ((System.Drawing.Bitmap)(resources2.GetObject("pictureBox7.Image")));
			this.pictureBox7.Size = new System.Drawing.Size(248, 280);
			this.txtAsk.ContextMenu = this.contextMenu1;
			this.txtAsk.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.txtAsk.Location = new System.Drawing.Point(4, 4);
			this.txtAsk.Size = new System.Drawing.Size(120, 20);
			this.txtAsk.Text = "";
			this.txtAsk.GotFocus += new System.EventHandler(this.txtAsk_GotFocus);
			this.butAsk.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.butAsk.Location = new System.Drawing.Point(128, 4);
			this.butAsk.Size = new System.Drawing.Size(36, 20);
			this.butAsk.Text = "Ask";
			this.butAsk.Click += new System.EventHandler(this.butAsk_Click);
			this.panelAsk.BackColor = System.Drawing.Color.FromArgb(90, 81, 58);
			this.panelAsk.Controls.Add(this.butAsk);
			this.panelAsk.Controls.Add(this.txtAsk);
			this.panelAsk.Location = new System.Drawing.Point(67, 238);
			this.panelAsk.Size = new System.Drawing.Size(173, 28);
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelAsk);
			this.Controls.Add(this.panelNew);
			this.Controls.Add(this.panelDetails);
			this.Controls.Add(this.panelSearch);
			this.Controls.Add(this.panelDrinkList);
			this.Controls.Add(this.panelCat);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.panelDataBase);
			this.Icon = ((System.Drawing.Icon)(resources2.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Text = "Pocket Drink Mixer";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Closed += new System.EventHandler(this.Form1_Closed);
		}
		#endregion
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// The input panel is created here, after the constructor, so the GotFocus handlers
			// that set ip.Enabled rely on Load having run.
			ip = new InputPanel();
			ip.EnabledChanged += new System.EventHandler(this.inputPanel_EnabledChanged);
			
			System.Threading.Thread loopTimer=new System.Threading.Thread(new System.Threading.ThreadStart(startLoop));
			// The blink thread runs at BelowNormal priority and loops until keepLooping is
			// cleared.
			loopTimer.Priority=System.Threading.ThreadPriority.BelowNormal;
			loopTimer.Start();
			panelAsk.BringToFront();
			// ae records the last focused text box, which the Edit and context menus act on.
			ae =ActiveElm.init();
		}

		private void inputPanel_EnabledChanged(object sender, EventArgs e)
		{		
			// Every change first puts panelNew and panelDetails back at the top; they move up by
			// the keyboard height only when the keyboard is open and a low field set isIP, and
			// isIP is cleared so the next change restores them.
			panelNew.Top=0;
			panelDetails.Top=0;
			if(ip.Enabled &&isIP	)
			{
				panelNew.Top-=ip.Bounds.Height;
				panelDetails.Top-=ip.Bounds.Height;
				isIP=false;
			}
			else
			{
				panelNew.Top=0;
				panelDetails.Top=0;
			}
			if(ip.Enabled && txtAsk.Focused)
			{
				// Example: a keyboard 80 pixels high gives 269 - (28 + 80) = 161, so the ask box
				// sits just above it; byCatButton is hidden because it lies in that band.
				panelAsk.Top= 269-(panelAsk.Height +ip.Bounds.Height );
				byCatButton.Visible=false;
				panelAsk.BringToFront();

			}
			else
			{
				// Back to the home position below the three menu buttons.
				panelAsk.Top=238;
				byCatButton.Visible=true;
				panelAsk.BringToFront();
			}
		}
		private void startUpData()
		{
			// Runs on the load thread and hands the whole load to the UI thread, since it fills
			// lstFullDrink.
			EventHandler h = new EventHandler(startDataLoad);
			Invoke(h);
		}
		private void startDataLoad(object o, EventArgs e)
		{
			try{
				// An empty path from ut.getDbFile means no database is configured; any exception
				// during the load gets a message pointing at DBLoc.txt instead.
				string dbFile=ut.getDbFile();
				if(dbFile.Length <1)
				{
					MessageBox.Show("Your database can not be found.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				}
				else
				{
					ut.LoadData(ref lstFullDrink,"SELECT drinkName from tblDrinks order by drinkName ASC");
				}
			}
			catch
			{
				MessageBox.Show("Your database can not be found. Check the location of your database and compare that to the text in DBLoc.txt","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
			}


		}
		/// <summary>
		/// Shows frame r8 for 4 s and then frame r9, each drawn on the UI thread through Invoke.
		/// isQuestion holds the blink loop back so it does not draw over them.
		/// </summary>
		private void startQuestionsLoop()
		{
			isQuestion=true;
			EventHandler h =  new EventHandler(manageQuestions2);
			Invoke(h);
			System.Threading.Thread.Sleep(4000);
			EventHandler k =  new EventHandler(manageQuestions);
			Invoke(k);
			System.Threading.Thread.Sleep(4000);

		}
	
		private void startLoop()
		{		
			// Each pass draws one frame through Invoke, then sleeps by the state startTimer just
			// left: after r6 it waits 75 ms, after r7 it waits 4 s, so r7 stays up and r6 flashes
			// briefly. A set isQuestion adds 10 s once, and keepLooping is checked only at the end
			// of a pass.
			EventHandler h =  new EventHandler(startTimer);
			do{
			
				Invoke(h);
				if(eyeState)
				{
					System.Threading.Thread.Sleep(4000);
				}
				else
				{
					System.Threading.Thread.Sleep(75);
				}
				if(isQuestion)
				{
					System.Threading.Thread.Sleep(10000);
					isQuestion=false;
				}
			}while(keepLooping);

		}
		private void manageQuestions(object o, EventArgs e)
		{
			// Draws the second question frame: the base picture is reloaded and r9 drawn on it
			// with ut.drawScreenImage.
			resources2 = new ResourceManager( typeof( Form1 )) ; 
			pictureBox1.Image = (Bitmap)resources2.GetObject("pictureBox1.Image");
			Image i = (Image)resources2.GetObject(r9);
			ut.drawScreenImage(ref pictureBox1, ref i, 162,240,0,0);

		}
		private void manageQuestions2(object o, EventArgs e)
		{
			// Called first by startQuestionsLoop; draws r8 over a freshly loaded base picture.
			resources2 = new ResourceManager( typeof( Form1 )) ; 
			pictureBox1.Image = (Bitmap)resources2.GetObject("pictureBox1.Image");
			Image i = (Image)resources2.GetObject(r8);

			ut.drawScreenImage(ref pictureBox1, ref i, 162,240,0,0);

		}
		/// <summary>
		/// The base picture is reloaded from resources before each overlay, so frames replace each
		/// other rather than stacking on one bitmap. The replaced picture and the overlay are
		/// disposed.
		/// </summary>
		private void manageBlinks( string state)
		{
			resources2 = new ResourceManager( typeof( Form1 )) ; 
			Image old = pictureBox1.Image;
			pictureBox1.Image = (Bitmap)resources2.GetObject("pictureBox1.Image");
			old.Dispose();
			Image i = (Image)resources2.GetObject(state );
			ut.drawScreenImage(ref pictureBox1, ref i, 27,65,69,58);	
			i.Dispose();
			// Each blink frame also makes boobButton visible again.
			boobButton.Visible=true;
		}
		private void startTimer(object o, EventArgs e)
		{
			// Toggles eyeState after each frame, so successive calls draw r6, r7, r6 and so on.
			if(eyeState)
			{
				manageBlinks(r6);
				eyeState=false;
			}
			else
			{
				manageBlinks(r7);
				eyeState=true;
			}

		
		}
		private void callSearch()
		{
			// Each call method hides the ask box and moves its panel to (0, 0) in front; the
			// designer places these panels outside the 240 by 268 client area until then.
			panelSearch.Visible=true;
			panelAsk.Visible=false;
			panelSearch.Top=0;
			panelSearch.Left=0;
			panelSearch.BringToFront();
		}
		private void callCatolog()
		{
			panelAsk.Visible=false;
			panelCat.Visible=true;
			panelCat.Top=0;
			panelCat.Left=0;
			panelCat.BringToFront();
			// Categories are queried only on the first visit, while the list is still empty.
			if(lstAllCats.Items.Count < 1)
			{
				ut.LoadData(ref lstAllCats, "SELECT drinkType from tblDrinkType order by drinkType ASC");
			}
		}
		private void callFullDrink()
		{
			panelAsk.Visible=false;
			panelDrinkList.Visible=true;
			panelDrinkList.Top=0;
			panelDrinkList.Left=0;
			panelDrinkList.BringToFront();
		}
		private void callDataBase()
		{
			panelAsk.Visible=false;
			panelDataBase.Visible=true;
			panelDataBase.Top=0;
			panelDataBase.Left=0;
			panelDataBase.BringToFront();
			// Shows the path ut currently holds.
			txtDatabasePath.Text=ut.getDbLocation();

		}
		private void hideAllScreens()
		{
			// Returns to the home screen: redraws the r6 frame, shows the ask box and hides every
			// panel.
			manageBlinks(r6);
			panelAsk.Visible=true;
			panelNew.Visible=false;
			panelDetails.Visible=false;
			panelDataBase.Visible=false;
			panelSearch.Visible=false;
			panelDrinkList.Visible=false;
			panelCat.Visible=false;
		}
		private void boobButton_Click(object sender, EventArgs e)
		{
			System.Threading.Thread.AllocateNamedDataSlot("boob");
			// Runs the question frames on their own thread so the 4 s sleeps do not block the UI.
			System.Threading.Thread BoobLoop=new System.Threading.Thread(new System.Threading.ThreadStart(startQuestionsLoop));
			BoobLoop.Priority=System.Threading.ThreadPriority.Normal;
			BoobLoop.Start();
			System.Threading.Thread.FreeNamedDataSlot("boob");
		}
	

		private void byCatButton_Click(object sender, EventArgs e)
		{
			callCatolog();
		}

		private void searchButton_Click(object sender, EventArgs e)
		{
			callSearch();
		}

		private void fullDrinkButton_Click(object sender, EventArgs e)
		{
			callFullDrink();
		}

		private void Form1_Closed(object sender, EventArgs e)
		{
			// Clearing keepLooping lets startLoop end after its current pass.
			keepLooping=false;
			Application.Exit();
		}

		private void menuItem2_Click(object sender, EventArgs e)
		{
			keepLooping=false;
			Application.Exit();
		}

		private void menuItem5_Click(object sender, EventArgs e)
		{
			callSearch();
		}

		private void menuItem4_Click(object sender, EventArgs e)
		{
			callCatolog();
		}

		private void menuItem6_Click(object sender, EventArgs e)
		{
			callFullDrink();
		}

		private void menuItem8_Click(object sender, EventArgs e)
		{
			callDataBase();
		}

		private void menuItem10_Click(object sender, EventArgs e)
		{
			hideAllScreens();
		}
		private void searchDrinks()
		{
			// Builds one WHERE clause from whichever of the three search boxes have text, joined
			// with AND; each value goes through ut.subStringMe with ' and '' before being wrapped
			// in quotes, and the ingredient text is matched against ing1, ing2 or ing3.
			lstDrinkNames.Items.Clear();
			string sql="SELECT drinkName from tblDrinks where ";
			bool isBound=false;
			string add="";
			if(txtSearchDrinkName.Text.Length >=1)
			{
				sql+=" drinkName like '"+ut.subStringMe(txtSearchDrinkName.Text, "'", "''") +"'";
				isBound=true;
			}
			if(txtSearchGlass.Text.Length >=1)
			{
				if(isBound)
				{
					add=" AND";
				}
				sql+=add +" drinkglass like '"+ut.subStringMe(txtSearchGlass.Text, "'","''")+"'";
				isBound=true;
			}
			if(txtSearchIng.Text.Length >=1)
			{
				if(isBound)
				{
					add=" AND";
				}
				sql+=add +" (ing1 like'"+ut.subStringMe(txtSearchIng.Text, "'", "''")+"' OR ing2 like'"+ut.subStringMe(txtSearchIng.Text, "'","''")+"' OR ing3 like'"+ut.subStringMe(txtSearchIng.Text, "'","''")+"')";
			}
			// The base query is 38 characters, so a length over 39 means at least one condition
			// was appended; with all three boxes empty the user is asked for input instead.
			if(sql.Length > 39)
			{
				ut.LoadData(ref lstDrinkNames,sql);
			}
			else
			{
				MessageBox.Show("Please enter something to search for.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
			}
		}
		private void button1_Click(object sender, EventArgs e)
		{
			searchDrinks();
		}
		private void setDataBaseLoc()
		{
			// Cancel leaves the stored location as it is; otherwise the chosen .sdf path is shown,
			// handed to ut, and ut.createDbLocation is called.
			DialogResult results=openFileDialog1.ShowDialog() ;
			if(results	!=DialogResult.Cancel)
			{
				txtDatabasePath.Text=openFileDialog1.FileName;
				ut.setDbLocation(openFileDialog1.FileName);
				ut.createDbLocation();
			}
		}
		private void buttLocate_Click(object sender, EventArgs e)
		{
			setDataBaseLoc();
		}

		private void mnuCreateNewDrink_Click(object sender, EventArgs e)
		{
			panelNew.Top=0;
			panelNew.Left=0;
			panelNew.BringToFront();
			panelNew.Visible=true;
			panelAsk.Visible=false;
			// Each combo starts with one placeholder item; query results are added after it and
			// index 0 reselects the placeholder, which butNewDrink_Click rejects. The count check
			// loads them on the first visit and again only while fewer than three items are
			// present.
			if(cboDrinkGlass.Items.Count < 3)
			{
				ut.LoadData(ref cboDrinkGlass, "Select DISTINCT drinkglass from tblDrinks");
				cboDrinkGlass.SelectedIndex=0;
			}
			if(cboDrinkType.Items.Count <3)
			{
				ut.LoadData(ref cboDrinkType, "Select drinktype from tblDrinkType");
				cboDrinkType.SelectedIndex=0;
			}
		}
		private void showDetails(string name)
		{

			// Drink-name overload used by the list handlers.
			showDetails (name, true);
		}
		/// <summary>
		/// name is a list item's text. When isDrink is true it is a drink name,
		/// loaded into the detail fields and then selected in lstDetails. When false it is a
		/// category name, and lstDetails is filled with the drinks of that category through a join
		/// on tblDrinks.drinkType = tblDrinkType.drinkId.
		/// </summary>
		private void showDetails(string name, bool isDrink)
		{
			panelDetails.Top=0;
			panelDetails.Left=0;
			panelDetails.BringToFront();
			panelDetails.Visible=true;
			if(isDrink)
			{
				ut.LoadDetails(ref lstDetails, ref txtIng1, ref txtIng2, 
					ref txtIng3, ref txtFullIng, ref txtMix, ref txtGlassType,
					name,true);
				lstDetails.SelectedItem=name;
			}
			else
			{
				ut.LoadData(ref lstDetails,"SELECT drinkName FROM tblDrinks "+
					"INNER JOIN tblDrinkType ON tblDrinks.drinkType=tblDrinkType.drinkId "+
					"WHERE tblDrinkType.drinkType='"+ ut.subStringMe(lstAllCats.Text, "'", "''") +"'");
			}
		}

		private void lstFullDrink_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The three list handlers clear old results first when Clear Result Everytime is
			// checked.
			clearResults();
			showDetails( lstFullDrink.Text);
		}

		private void lstAllCats_SelectedIndexChanged(object sender, EventArgs e)
		{
			clearResults();
			showDetails( lstAllCats.Text, false);
		}

		private void lstDrinkNames_SelectedIndexChanged(object sender, EventArgs e)
		{
			clearResults();
			showDetails( lstDrinkNames.Text);
		}

		private void mnuAbout_Click(object sender, EventArgs e)
		{		
			MessageBox.Show(Demo.getAbout(),"About",MessageBoxButtons.OK,MessageBoxIcon.Asterisk,MessageBoxDefaultButton.Button1);
		}

		private void lstDetails_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Picking a drink from the details list loads that drink's fields.
			showDetails( lstDetails.Text);
		}

		private void txtNewName_GotFocus(object sender, EventArgs e)
		{
			// The new-drink GotFocus handlers open the soft keyboard, record the box in ae, and
			// empty the box when it still holds its placeholder; those strings must match the ones
			// set in InitializeComponent and in butNewDrink_Click.
			ip.Enabled =true;
			ae.setActive(txtNewName);
			if(txtNewName.Text.Equals("Name"))
			{
				txtNewName.Text="";
			}
		}

		private void txtNewIng2_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled =true;
			ae.setActive(txtNewIng2);
			if(txtNewIng2.Text.Equals("Ingredients 2"))
			{
				txtNewIng2.Text="";
			}
		}

		private void txtNewIng3_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled =true;
			ae.setActive(txtNewIng3);
			if(txtNewIng3.Text.Equals("Ingredients 3"))
			{
				txtNewIng3.Text="";
			}
		}

		private void txtNewIng1_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled =true;
			ae.setActive(txtNewIng1);
			if(txtNewIng1.Text.Equals("Ingredients 1"))
			{
				txtNewIng1.Text="";
			}
		}

		private void txtNewFullIng_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled =true;
			ae.setActive(txtNewFullIng);
			if(txtNewFullIng.Text.Equals("Full Ingredients"))
			{
				txtNewFullIng.Text="";
			}
		}

		private void txtNewInstuctions_GotFocus(object sender, EventArgs e)
		{
			// isIP is set before ip.Enabled so the EnabledChanged handler sees it and lifts the
			// panel above the keyboard.
			isIP=true;
			ip.Enabled=true;
			ae.setActive(txtNewInstuctions);
			if(txtNewInstuctions.Text.Equals("Mixing Instructions"))
			{
				txtNewInstuctions.Text="";
			}
		}

		private void butNewDrink_Click(object sender, EventArgs e)
		{
			// Checks name, glass and type in that order and stops at the first missing one; empty
			// or placeholder ingredient boxes are saved as Blank.
			if(txtNewName.Text.Equals("Name")||txtNewName.Text.Equals(""))
			{
				MessageBox.Show("You need to name your drink.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				return;
			}
			if(cboDrinkGlass.Text.Equals(" Glass Type..."))
			{
				MessageBox.Show("You need to pick a glass type.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				return;
			}
			if(cboDrinkType.Text.Equals(" Drink Type..."))
			{
				MessageBox.Show("You need to pick a drink type.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				return;
			}
			if(txtNewIng1.Text.Equals("Ingredients 1")||txtNewIng1.Text.Equals(""))
			{
				txtNewIng1.Text="Blank";
			}
			if(txtNewIng2.Text.Equals("Ingredients 2")||txtNewIng2.Text.Equals(""))
			{
				txtNewIng2.Text="Blank";
			}
			if(txtNewIng3.Text.Equals("Ingredients 3")||txtNewIng3.Text.Equals(""))
			{
				txtNewIng3.Text="Blank";
			}
			ut.insertIntoDatabase(txtNewName.Text,txtNewIng1.Text,txtNewIng2.Text,
				txtNewIng3.Text,txtNewFullIng.Text,txtNewInstuctions.Text,
				cboDrinkGlass.Text,cboDrinkType.Text);

			// The new name is appended to the full list without reloading it.
			lstFullDrink.Items.Add(txtNewName.Text);
			hideAllScreens();
			// isQuestion keeps the blink loop from drawing over the confirmation for 10 s; the
			// form is then reset to its placeholders and both combos to index 0.
			isQuestion=true;
			blankQuestion("Ok I added \n"+txtNewName.Text+".");
			txtNewIng1.Text="Ingredients 1";
			txtNewIng2.Text="Ingredients 2";
			txtNewIng3.Text="Ingredients 3";
			txtNewName.Text="Name";
			txtNewFullIng.Text="Full Ingredients";
			txtNewInstuctions.Text="Mixing Instructions";
			cboDrinkGlass.SelectedIndex=0;
			cboDrinkType.SelectedIndex=0;
		}

		private void txtSearchIng_GotFocus(object sender, EventArgs e)
		{
			// The search, ask, details and path boxes only register with ae and open the keyboard;
			// they have no placeholder text.
			ae.setActive(txtSearchIng);
			ip.Enabled =true;
		}

		private void txtSearchDrinkName_GotFocus(object sender, EventArgs e)
		{
			ae.setActive(txtSearchDrinkName);
			ip.Enabled =true;
		}

		private void txtSearchGlass_GotFocus(object sender, EventArgs e)
		{
			ae.setActive(txtSearchGlass);
			ip.Enabled =true;
		}
		private void butAsk_Click(object sender, EventArgs e)
		{
			// Translator supplies a reply that is drawn at once with blankQuestion, and
			// askedDrinkName is taken from the question for checkWords.
			clearResults();
			hasResponse=true;
			isQuestion=true;
			askedDrinkName="";
			string s=txtAsk.Text.Trim();
			Translator t=Translator.init();
			t.setResponse();
			askedDrinkName=t.removeHowDoYouMake(s.ToLower());
			 string ret=t.getResponse(s);
			// This reply is the fallback text; hasResponse false lets checkWords show its
			// not-known message.
			if(ret.Equals("Umm, let me see..."))
			{
				hasResponse=false;
			}
			blankQuestion(ret);
			// The word check runs through a new thread that invokes checkWords on the UI thread,
			// so it runs after this handler returns.
			System.Threading.Thread CheckWordsLoop=new System.Threading.Thread(new System.Threading.ThreadStart(startWordCheck));
			CheckWordsLoop.Priority=System.Threading.ThreadPriority.Highest;
			CheckWordsLoop.Start();
		}
		private void startWordCheck()
		{
			EventHandler h =  new EventHandler(checkWords);
			Invoke(h);
		}
		private void checkWords(object o, EventArgs e)
		{
			// Looks for words of the question that are keys of ut.LoadboozType; when several
			// match, the last one wins, and its original casing is passed on. A match loads
			// details by that word with the false flag, otherwise askedDrinkName is loaded as a
			// drink name, and success opens the details panel with the first entry selected.
			Hashtable txtToLook=ut.LoadboozType();
			string boozeType="";
			bool isGood=false;
			string s=Translator.removePunctuation(txtAsk.Text);
			foreach(string b in s.Split(' '))
			{
				if(txtToLook.ContainsKey(b.ToLower()))
				{
					boozeType=b;
				}
			}
			if(!boozeType.Equals(""))
			{
				isGood=ut.LoadDetails(ref lstDetails, ref txtIng1, ref txtIng2, 
					ref txtIng3, ref txtFullIng, ref txtMix, ref txtGlassType,
					boozeType, false);
			}
			else
			{
				isGood=ut.LoadDetails(ref lstDetails, ref txtIng1, ref txtIng2, 
					ref txtIng3, ref txtFullIng, ref txtMix, ref txtGlassType,
					askedDrinkName ,true);
			}
			if(isGood)
			{
				panelDetails.Top=0;
				panelDetails.Left=0;
				panelDetails.BringToFront();
				panelDetails.Visible=true;
				panelAsk.Visible=false;
				lstDetails.SelectedIndex=0;
			}
			else if((!boozeType.Equals("") && !askedDrinkName.Equals("")) ||
				!isGood && !hasResponse	)
			{
				// Reached when nothing loaded and either both a word and a drink name were found,
				// or Translator gave only its fallback reply.
				blankQuestion("Sorry I don't \nknow that one.");
			}
		}
		private void blankQuestion(string s)
		{
			// Reloads the base picture and draws r12 with the text s on it; callers set isQuestion
			// so the next blink waits.
			resources2 = new ResourceManager( typeof( Form1 )) ; 
			pictureBox1.Image = (Bitmap)resources2.GetObject("pictureBox1.Image");
			Image i = (Image)resources2.GetObject(r12 );
			ut.drawScreenImage(s,ref pictureBox1, ref i, 162,240,0,0);
		}

		private void txtAsk_GotFocus(object sender, EventArgs e)
		{
			ae.setActive(this.txtAsk);
			ip.Enabled=true;
		}

		private void mnuPaste_Click(object sender, EventArgs e)
		{
			try{
				// Paste is carried out by ae; any exception becomes a message box.
				ae.paste();
			}
			catch
			{
				MessageBox.Show("You can not paste that.","Clipboard Error",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
		}

		private void mnuCopy_Click(object sender, EventArgs e)
		{
			try{
				System.Windows.Forms.TextBox t=ae.getActive();
				// Copies the selection of the last focused text box through OpenNETCF; any
				// exception shows a message.
				OpenNETCF.WinAPI.Core.SetClipboardText(t.SelectedText);
			}
			catch
			{
				MessageBox.Show("You can not copy that.","Clipboard Error",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
		}

		private void mnuCut_Click(object sender, EventArgs e)
		{
			try{
				System.Windows.Forms.TextBox t=ae.getActive();
				OpenNETCF.WinAPI.Core.SetClipboardText(t.SelectedText);
				// Removes the copied range from the text; for example, in "Gin Tonic" with
				// SelectionStart 3 and SelectionLength 6 the text becomes "Gin".
				t.Text = t.Text.Remove(t.SelectionStart,t.SelectionLength);
			}
			catch
			{
				MessageBox.Show("You can not cut that.","Clipboard Error",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
		}

		private void txtFullIng_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled =true;
			ae.setActive(txtFullIng);
		}

		private void txtMix_GotFocus(object sender, EventArgs e)
		{
			// txtMix, like txtGlassType, sets isIP so the details panel rises above the keyboard.
			isIP=true;
			ip.Enabled =true;
			ae.setActive(txtMix);
		}

		private void txtIng1_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled=true;
			ae.setActive(txtIng1);
		}

		private void txtIng2_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled=true;
			ae.setActive(txtIng2);
		}

		private void txtIng3_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled=true;
			ae.setActive(txtIng3);
		}

		private void txtDatabasePath_GotFocus(object sender, EventArgs e)
		{
			ip.Enabled=true;
			ae.setActive(txtDatabasePath);
		}



		private void mnuContextCopy_Click(object sender, EventArgs e)
		{
			try{
				System.Windows.Forms.TextBox t=ae.getActive();
				// Copies the active box's selection the same way as mnuCopy_Click.
				OpenNETCF.WinAPI.Core.SetClipboardText(t.SelectedText);
			}
			catch
			{
				MessageBox.Show("You can not copy that.","Clipboard Error",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
		}

		private void txtGlassType_GotFocus(object sender, EventArgs e)
		{
			isIP=true;
			ip.Enabled=true;
			ae.setActive(txtGlassType);
		}

		private void mnuSelectAll_Click(object sender, EventArgs e)
		{
			ip.Enabled=true;
			// Selects all the text of the box last recorded in ae and opens the keyboard.
			ae.getActive().SelectAll();
		}

		private void mnuContextPaste_Click(object sender, EventArgs e)
		{
			try{
				ae.paste();
			}
			catch
			{
				MessageBox.Show("You can not paste that.","Clipboard Error",MessageBoxButtons.OK,MessageBoxIcon.Hand,MessageBoxDefaultButton.Button1);
			}
		}

		private void mnuContextSelAll_Click(object sender, EventArgs e)
		{
			ip.Enabled=true;
			ae.getActive().SelectAll();
		}

		private void mnuClearResults_Click(object sender, EventArgs e)
		{
			// Toggles the check, then clears at once; when the item ends up unchecked,
			// clearResults does nothing.
			if(mnuClearResults.Checked)
			{
				mnuClearResults.Checked=false;
			}
			else
			{
				mnuClearResults.Checked=true;
			}
			clearResults();
		}
		private void clearResults()
		{
			// Empties the details list and fields only while Clear Result Everytime is checked;
			// otherwise they keep their contents until the next load.
			if(mnuClearResults.Checked)
			{
				lstDetails.Items.Clear();
				txtIng1.Text="";
				txtIng2.Text="";
				txtIng3.Text="";
				txtFullIng.Text="";
				txtMix.Text="";
				txtGlassType.Text="";
			}
		}

		private void butUpdate_Click(object sender, EventArgs e)
		{
			// The update needs a selected drink in lstDetails; the trimmed field values replace
			// that drink's data through ut.updateDrink, then the home screen shows a confirmation
			// that isQuestion holds in place.
			string drinkName=lstDetails.SelectedItem==null ? "" : lstDetails.SelectedItem.ToString(); 
			if(drinkName ==null || drinkName.Equals(""))
			{
				MessageBox.Show("You need to choose the drink name first.","Error",MessageBoxButtons.OK,MessageBoxIcon.Exclamation,MessageBoxDefaultButton.Button1);
				return;
			}
			
			ut.updateDrink(drinkName.Trim(), txtIng1.Text.Trim(), txtIng2.Text.Trim(),
				txtIng3.Text.Trim(),txtFullIng.Text.Trim(), txtMix.Text.Trim(),
				txtGlassType.Text.Trim());
			hideAllScreens();
			isQuestion=true;
			blankQuestion("Ok I updated \n"+drinkName+".");
		}


	}
}
