using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BrariDex.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void Start_MainWindowHoldsMenuAndPages_ConnectionPageListsUsbBoards()
        {
            using (Bench b = new Bench("G120_Board1 USB 4.2.11.2 4.2.11.1 3", "COM3 Serial 4.2.11.2 4.2.11.1 1", "Hydra_Board4 USB 4.2.11.2 4.2.11.1 1"))
            {
                TinyConfiguaration w = b.Open();

                // Every page field (the LCD helper is no page) is an MDI child of the main window.
                Form[] pages = typeof(TinyConfiguaration).GetFields(BindingFlags.Public | BindingFlags.Instance)
                    .Where(f => typeof(Form).IsAssignableFrom(f.FieldType) && f.Name != "_lcdform")
                    .Select(f => (Form)f.GetValue(w)).ToArray();
                // Twenty-two page fields are expected, so this count must change whenever a page
                // field is added or removed.
                Assert.Equal(22, pages.Length);
                Assert.All(pages, p => Assert.Contains(p, w.MdiChildren));
                // A menu entry brings its page forward.
                Control menu = w.Controls.Cast<Control>().Single(m => m.GetType().Name == "GroupBoxBoder");
                // OnClick is protected on Control, so reflection calls it on the menu entry with
                // the given text to raise Click as a user's click would.
                Action<string> click = text => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(menu.Controls.Cast<Control>().Single(m => m.Text == text), new object[] { EventArgs.Empty });
                click("Network Configuration");
                // DoEvents lets the activation queued by the click run before ActiveMdiChild is
                // read.
                Application.DoEvents();
                Assert.Same(w._networkform, w.ActiveMdiChild);
                Assert.Equal(TinyConfiguaration.FORM.FORM_NETWORK, w.formActive_flag);
                // G400 then Other: the page they share, already in front, reads the Other updater.
                b.RegisterSdk("/Assemblies"); // G400 cuts 10 characters and looks in G400\Firmware
                UpdaterTests.WriteFirmware(Path.Combine(b.Dir, "G400", "Firmware"));
                ListView files = Bench.Find<ListView>(w._other_step2, "listViewFiles");
                click("G400 Updater");
                // The list is filled by a worker that Invokes into the UI, so messages are pumped
                // until two entries appear, for at most 10 seconds.
                Bench.PumpUntil(() => files.Items.Count == 2, 10);
                click("Other Updater");
                // Both menu entries show the same page, so the second click must replace the file
                // list with the placeholder entry and the title with the first board's name.
                Bench.PumpUntil(() => files.Items.Count == 1 && files.Items[0].Text == "No files are selected!", 10);
                Assert.Equal("G120_Board1 Updater", Bench.Find<Control>(w._other_step2, "transparentLabel1").Text);

                // Only the two USB boards are listed and the serial one is left out, because the
                // port kind selected when the window opens lists USB.
                Assert.Equal(new object[] { "G120_Board1", "Hydra_Board4" }, w._connectionform.cb_DeviceName.Items.Cast<object>());
                Assert.Equal(0, w._currentDeviceIndex);
            }
        }

        [Fact]
        public void Connection_ListsByPortKind_ConnectsToPickedBoard_FlagsDuplicateFriendlyNames()
        {
            using (Bench b = new Bench("G120_Board1 USB 4.2.11.2 4.2.11.1 3", "EMX_Board2 USB 4.2.10.7 4.2.11.1 3", "COM7 Serial 4.2.11.2 4.2.11.1 1"))
            {
                TinyConfiguaration w = b.Open();
                ConnectionForm c = w._connectionform;

                // Index 1 of the port kind list gives serial ports and index 0 gives USB boards;
                // the device list is rebuilt on each change.
                c.cb_debug_port.SelectedIndex = 1;
                Assert.Equal(new object[] { "COM7" }, c.cb_DeviceName.Items.Cast<object>());
                c.cb_debug_port.SelectedIndex = 0;
                Assert.Equal(new object[] { "G120_Board1", "EMX_Board2" }, c.cb_DeviceName.Items.Cast<object>());

                // The second listed board is the one connected (told apart by its firmware version).
                c.cb_DeviceName.SelectedIndex = 1;
                Assert.True(w._deviceManager.ConnectToDevice(w._currentDeviceIndex));
                Assert.Equal(new Version(4, 2, 10, 7), w._deviceManager._mfdevice.MFDeviceInfo.SolutionBuildVersion);
                // Here the friendly name is the text after the underscore in the listed name.
                Assert.Equal("Board2", c.GetFriendlyName());
                Assert.False(w._deviceManager.IsDuplicatePort(1, false));
                // The engine is the connected board's, also after connecting to another.
                Assert.Same(w._deviceManager._mfdevice.GetEngine(), w._deviceManager.Engine);
                Assert.True(w._deviceManager.ConnectToDevice(0));
                Assert.Same(w._deviceManager._mfdevice.GetEngine(), w._deviceManager.Engine);

                // Both boards now share the friendly name Board1, so once the list is rebuilt,
                // index 1 is flagged as a duplicate.
                b.SetBoards("G120_Board1 USB 4.2.11.2 4.2.11.1 3", "EMX_Board1 USB 4.2.11.2 4.2.11.1 3");
                c.RefreshDeviceNameInList(false);
                Assert.True(w._deviceManager.IsDuplicatePort(1, false));
            }
        }

        [Fact]
        public void Connection_Failure_IsWrittenToOutputAndLeavesNoConnection()
        {
            using (Bench b = new Bench("G120_Board1 USB 4.2.11.2 4.2.11.1 3"))
            {
                TinyConfiguaration w = b.Open();
                RichTextBox output = Bench.Find<RichTextBox>(w._connectionform, "richtextbox_output");
                // The connection page is the active one when the window opens.
                Assert.Equal(TinyConfiguaration.FORM.FORM_CONNECT, w.formActive_flag);
                Assert.True(w._deviceManager.ConnectToDevice(0));

                // Listed, then unplugged before connecting: every try fails.
                b.SetBoards();
                Assert.False(w._deviceManager.ConnectToDevice(0));
                Assert.Null(w._deviceManager._mfdevice);
                Assert.Contains("Failure - Device is not connected or not responding.", output.Text);

                // Nothing listed at all.
                output.Clear();
                // Rebuilding an empty list sets the current index to -1, and connecting with -1
                // fails the same way, with the same message.
                w._connectionform.RefreshDeviceNameInList(false);
                Assert.Equal(-1, w._currentDeviceIndex);
                Assert.False(w._deviceManager.ConnectToDevice(w._currentDeviceIndex));
                Assert.Contains("Failure - Device is not connected or not responding.", output.Text);
            }
        }
    }
}
