/*
 * Shows a splash screen and then opens the main Form1. On load, a worker thread waits half a
 * second and calls back to the UI thread through Invoke. There Form1 is created, an image from the
 * image list is drawn over the picture, and the UI thread sleeps two seconds. The timer then fires
 * once after 500 ms to show Form1 and hide the splash form, which keeps Application.Run alive.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Threading;

namespace Pocket_Drink_Mixer
{
	/// <summary>
	/// Summary description for startupFrm.
	/// </summary>
	public class startupFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Resources.ResourceManager resources2;

		private Form1 mainForm = null;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ImageList imageList1;

		/// <summary>
		/// Assigned in both the constructor and the load handler; drawKiss uses the later one.
		/// </summary>
		Utils ut = null;
		public startupFrm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			ut = new Utils();
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		static void Main() 
		{
			Application.Run(new startupFrm());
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(startupFrm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.timer1 = new System.Windows.Forms.Timer();
			this.imageList1 = new System.Windows.Forms.ImageList();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Size = new System.Drawing.Size(240, 304);
			// 
			// timer1
			// 
			this.timer1.Interval = 500;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// imageList1
			// 
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.ImageSize = new System.Drawing.Size(240, 178);
			// 
			// startupFrm
			// 
			this.ClientSize = new System.Drawing.Size(242, 257);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Text = "Pocket Drink Mixer";
			this.Load += new System.EventHandler(this.startup_Load);

		}
		#endregion

		private void startup_Load(object sender, System.EventArgs e)
		{
			ut = new Utils();
			Thread t;
			t = new Thread(new ThreadStart(startUp));
			t.Priority = ThreadPriority.Normal;
			t.Start();

		}

		private void startUp()
		{
			EventHandler eh;
			eh = new EventHandler(startMainForm);
			Thread.Sleep(500);
			// Invoke is needed because startMainForm creates a form and changes controls, which
			// must happen on the UI thread.
			Invoke(eh);
		}

		private void startMainForm(Object o, EventArgs e)
		{
			mainForm = new Form1();
			drawKiss();
			timer1.Enabled = true;
		}
		private void drawKiss()
		{

			resources2 = new System.Resources.ResourceManager(typeof(startupFrm));
			// The picture is reloaded from resources, so the overlay is drawn onto a freshly
			// loaded image.
			pictureBox1.Image = ((System.Drawing.Image)(resources2.GetObject("pictureBox1.Image")));
			Image img;
			img = imageList1.Images[0];
			ut.drawScreenImage(ref pictureBox1, ref img, 178, 240, 0, 0);
			Thread.Sleep(2000);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Disabling the timer first makes it fire only once.
			timer1.Enabled = false;
			mainForm.Show();
			this.Hide();
		}

	}
}
