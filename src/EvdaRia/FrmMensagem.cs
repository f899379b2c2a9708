using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvdaRia
{
    public partial class frmMensagem : Form
    {
        /// <summary>
        /// Fits the alert to the screen: every full-width control takes the screen width, the
        /// message label grows to the wrapped line count, and the OK image is centred below it.
        /// </summary>
        public frmMensagem(Message msg)
        {
            InitializeComponent();
            message = msg;
            Rectangle screenRectangle = Screen.PrimaryScreen.Bounds;

            int height = Screen.PrimaryScreen.Bounds.Width;
            this.lblBkgTitle.Width = height;
            this.lblTitle.Width = height;
            this.imgAlerta.Width = height;
            this.lblMensagem.Width = height;

            int num2 = 0;
            int num3 = 1;
            Graphics graphics = base.CreateGraphics();
            try
            {
                // Wrap estimate: a word that would reach the label width starts a new line. For
                // example, with a 640 width, 600 already used and a 50-wide word, the count goes
                // up and the new line holds 50 plus one space.
                string[] strArray = this.message.Body.Split(new char[] { ' ' });
                float width = graphics.MeasureString(" ", this.lblMensagem.Font).Width;
                float num5 = 0f;
                foreach (string text2 in strArray)
                {
                    float num6 = graphics.MeasureString(text2, this.lblMensagem.Font).Width;
                    if (num5 + num6 >= this.lblMensagem.Width)
                    {
                        num3++;
                        num5 = num6 + width;
                    }
                    else
                    {
                        num5 += num6 + width;
                    }
                }
                // Height of one line, rounded up. The label height is the line count times this.
                num2 = (int)Math.Ceiling((double)graphics.MeasureString("A", this.lblMensagem.Font).Height);
            }
            finally
            {
                if (graphics != null)
                {
                    graphics.Dispose();
                }
            }
            // Messages from C5NAV get one extra line of height.
            if (this.message.Sender == "C5NAV")
            {
                num3++;
            }
            this.lblMensagem.Height = num3 * num2;
            this.lblMensagem.Text = this.message.Body;
            // The OK image sits 3 pixels below the bottom of the message.
            int num7 = (this.lblMensagem.Location.Y + this.lblMensagem.Height) + 3;
            Point point = new Point((height - this.pictureOk.Width) / 2, num7);
            this.pictureOk.Location = point;
        }

        private void pictureOk_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private Message message;
    }
}
