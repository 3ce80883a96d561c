/*
 * An OK dialog reporting that no boot loader interface was found; the protected constructor lets
 * subclasses reuse the same layout with their own message.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BrariDex.Updater.Common
{
    /// <summary>
    /// Shown when no boot loader serial interface is found.
    /// </summary>
    public class BootloaderError : Form
    {
        private Label lb_message;
        private Button bt_ok;

        public BootloaderError()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The same dialog with another message, for the other "not found" errors.
        /// </summary>
        protected BootloaderError(string message)
        {
            // This must run first, because it creates lb_message and sets the default text that
            // the next line replaces.
            InitializeComponent();
            this.lb_message.Text = message;
        }

        private void InitializeComponent()
        {
            this.lb_message = new Label();
            this.bt_ok = new Button();
            this.SuspendLayout();
            // 
            // lb_message
            // 
            this.lb_message.Location = new Point(12, 12);
            this.lb_message.Name = "lb_message";
            this.lb_message.Size = new Size(400, 110);
            this.lb_message.TabIndex = 0;
            this.lb_message.Text = "No RENVABEX Boot Loader Interface was found.\n\n" +
                "- Put the board in boot loader mode as shown in the first step.\n" +
                "- Check the USB cable and that the boot loader USB driver is installed.\n" +
                "- Then try again.";
            // 
            // bt_ok
            // 
            this.bt_ok.DialogResult = DialogResult.OK;
            this.bt_ok.Location = new Point(337, 130);
            this.bt_ok.Name = "bt_ok";
            this.bt_ok.Size = new Size(75, 23);
            this.bt_ok.TabIndex = 1;
            this.bt_ok.Text = "OK";
            this.bt_ok.UseVisualStyleBackColor = true;
            // 
            // BootloaderError
            // 
            this.AcceptButton = this.bt_ok;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 165);
            this.Controls.Add(this.lb_message);
            this.Controls.Add(this.bt_ok);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BootloaderError";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FEZ Config";
            this.ResumeLayout(false);
        }
    }
}
