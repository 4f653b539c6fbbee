/*
 * Keeps one shared record of which TextBox is being edited, the text selected in it, and a
 * clipboard string held in memory, reached through init. Only paste reads the system clipboard,
 * through OpenNETCF; getClipboard and setClipboard touch just the in-memory string.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

namespace Pocket_Drink_Mixer
{
    public class ActiveElm
    {
        private System.Windows.Forms.TextBox tb;
        private static ActiveElm ae;
        private String clipboardtext = "";
        private String selected = "";

        public ActiveElm()
        {

        }

        /// <summary>
        /// Builds the shared instance on the first call and returns that same one afterwards.
        /// </summary>
        public static ActiveElm init()
        {
            if (ae == null)
            {
                ae = new ActiveElm();
            } 

            return ae;
        }

        public TextBox getActive()
        {
            return this.tb;
        }

        public void setActive(TextBox tb)
        {
            this.tb = tb;
        }

        public void setSelectedText(String selected)
        {
            this.selected = selected;
        }

        public String getSelectedText()
        {
            return this.selected;
        }

        public void paste()
        {
            try
            {
                TextBox active = getActive();
                string text = active.Text;
                // Get the postion of cursor
                int location = active.SelectionStart;
                // Inserts at the caret and leaves selected text in place: "abc", caret 1,
                // clipboard "X" gives "aXbc".
                active.Text = text.Insert(location, OpenNETCF.WinAPI.Core.GetClipboardText());
            }
            catch
            {
                // Any exception lands here, including when setActive was never called and active
                // is null.
                MessageBox.Show("Sorry you can not paste here.", "Clipboard Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
            }
        }

        public String getClipboard()
        {
            return this.clipboardtext;
        }

        public void setClipboard(String clipboardtext)
        {
            this.clipboardtext = clipboardtext;
        }


    }
}
