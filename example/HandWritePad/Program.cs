/*
 * Shows a window with the handwriting control filling the middle, a read-only box above it that
 * shows the candidate list the control reports, and a Clear button below that erases the strokes
 * and empties the box. The control's own settings are made only in the Load handler, once the form
 * and its handle exist.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AxJMHandWrite;
namespace HandWritePad
{
    /// <summary>
    /// A form with the handwriting pad, a box for the recognised candidates and a Clear button.
    /// </summary>
    public class PadForm : Form
    {
        private readonly AxJMHandWriteX pad = new AxJMHandWriteX();
        private readonly TextBox candidates = new TextBox();
        private readonly Button clear = new Button();
        public PadForm()
        {
            this.Text = "HandWritePad";
            this.ClientSize = new Size(400, 320);
            this.candidates.ReadOnly = true;
            this.candidates.Dock = DockStyle.Top;
            this.clear.Text = "Clear";
            this.clear.Dock = DockStyle.Bottom;
            this.pad.Dock = DockStyle.Fill;
            // Docking is laid out from the last-added control back to the first, so the Top box
            // and the Bottom button take their edges before the pad, added first, fills what is
            // left.
            this.Controls.Add(this.pad);
            this.Controls.Add(this.candidates);
            this.Controls.Add(this.clear);
            this.pad.OnRecognizerContext += (sender, e) => this.candidates.Text = e.contextList;
            this.clear.Click += (sender, e) =>
            {
                this.pad.ClearStroke();
                this.candidates.Text = "";
            };
            this.Load += (sender, e) =>
            {
                // These calls wait for Load because the wrapper's members need the hosted control;
                // the handle given is the pad's own.
                this.pad.InitHandWrite(this.pad.Handle.ToInt32());
                this.pad.PenColor = ColorTranslator.ToWin32(Color.Blue);
                this.pad.PenWidth = 3;
                this.pad.MaxResult = 10;
            };
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new PadForm());
        }
    }
}
