/*
 * Full-screen message dialog. The constructor widens the title, icon and text to the screen,
 * estimates how many lines the body wraps to, and sizes the text label to that. It then centers
 * the OK image just below. Clicking the image closes the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvdaRia
{
    public partial class frmMensagem : Form
    {
        public frmMensagem(Message msg)
        {
            InitializeComponent();
            message = msg;
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            this.lblBkgTitle.Width = screenWidth;
            this.lblTitle.Width = screenWidth;
            this.imgAlerta.Width = screenWidth;
            this.lblMensagem.Width = screenWidth;

            int lineHeight = 0;
            int lineCount = 1;
            Graphics graphics = base.CreateGraphics();
            try
            {
                string[] words = this.message.Body.Split(' ');
                float spaceWidth = graphics.MeasureString(" ", this.lblMensagem.Font).Width;
                float lineWidth = 0f;
                foreach (string word in words)
                {
                    float wordWidth = graphics.MeasureString(word, this.lblMensagem.Font).Width;
                    // Greedy wrap against the label width. With width 240, space 5 and words 100,
                    // 100, 60, the width runs 105, then 210, then 210+60 reaches 240, so lineCount
                    // becomes 2 and the new line starts at 65.
                    if (lineWidth + wordWidth >= this.lblMensagem.Width)
                    {
                        lineCount++;
                        lineWidth = wordWidth + spaceWidth;
                    }
                    else
                    {
                        lineWidth += wordWidth + spaceWidth;
                    }
                }
                lineHeight = (int)Math.Ceiling(graphics.MeasureString("A", this.lblMensagem.Font).Height);
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            // Messages from sender C5NAV get one extra line of height.
            if (this.message.Sender == "C5NAV")
            {
                lineCount++;
            }
            this.lblMensagem.Height = lineCount * lineHeight;
            this.lblMensagem.Text = this.message.Body;
            // Two lines of height 15 below top 98 put the OK image at 98 + 30 + 3 = 131.
            int okTop = this.lblMensagem.Location.Y + this.lblMensagem.Height + 3;
            this.pictureOk.Location = new Point((screenWidth - this.pictureOk.Width) / 2, okTop);
        }

        private void pictureOk_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private Message message;
    }
}
