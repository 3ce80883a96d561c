using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace BrariDex.Tests
{
    public class UpdaterTests
    {
        // One Motorola S-record: type, count, address, data, one's-complement checksum.
        private static string Record(char type, int addressBytes, uint address, byte[] data)
        {
            StringBuilder sb = new StringBuilder("S").Append(type);
            int count = addressBytes + data.Length + 1;
            int sum = count;
            sb.Append(count.ToString("X2"));
            for (int i = addressBytes - 1; i >= 0; i--)
            {
                byte a = (byte)(address >> (8 * i));
                sum += a;
                sb.Append(a.ToString("X2"));
            }
            foreach (byte d in data)
            {
                sum += d;
                sb.Append(d.ToString("X2"));
            }
            return sb.Append((~sum & 0xFF).ToString("X2")).ToString();
        }

        // Two firmware images (S1 then S9; S3 then S7) with their signatures.
        internal static void WriteFirmware(string dir)
        {
            Directory.CreateDirectory(dir);
            byte[] a = Enumerable.Range(0, 16).Select(i => (byte)i).ToArray();
            byte[] c = Enumerable.Range(0, 16).Select(i => (byte)(0xF0 - i)).ToArray();
            File.WriteAllLines(Path.Combine(dir, "ER_CONFIG.hex"), new[] { Record('1', 2, 0x1000, a), Record('1', 2, 0x1010, a), Record('9', 2, 0, new byte[0]) });
            File.WriteAllLines(Path.Combine(dir, "ER_FLASH.hex"), new[] { Record('3', 4, 0x08004000, c), Record('7', 4, 0, new byte[0]) });
            File.WriteAllBytes(Path.Combine(dir, "ER_CONFIG.sig"), new byte[128]);
            File.WriteAllBytes(Path.Combine(dir, "ER_FLASH.sig"), new byte[128]);
        }

        [Fact]
        public void FirmwareUpdate_OtherWizard_DeploysAndReadsBackVersion_KeepsFriendlyName()
        {
            using (Bench b = new Bench("G400_Board3 USB 4.2.11.2 4.2.11.1 3"))
            {
                TinyConfiguaration w = b.Open();
                string listed = w.s_DeviceName[w._currentDeviceIndex];
                Assert.Equal("G400_Board3", listed);

                // As the "Other" menu item and wizard step 3 set it up.
                BrariDex.Updater.Updater u = new BrariDex.Updater.Updater(DeviceManager.RENVABEX_Device.Unknow, listed);
                u.progressbar = Bench.Find<ProgressBar>(w._other_step3, "progressbar_other_step3");
                u.richtextbox_log = Bench.Find<RichTextBox>(w._other_step3, "richtextbox_other_step3");
                u.progress_tilte = w._other_step3.lb_other_step3_tiltle;
                u.s_FirmwarePath_full = Path.Combine(b.Dir, "fw");
                WriteFirmware(u.s_FirmwarePath_full);
                u.SearchFirmwareFiles();
                Assert.Equal(2, u.firmware_files_count);
                Assert.True(u.IsReadyToUpdate(w));

                bool correct = false, loaded = false;
                Bench.RunPumping(() => { correct = u.isCorrectDevice(w); if (correct) loaded = u.LoadFirmware(w); }, 60);

                Assert.True(correct, u.richtextbox_log.Text);
                Assert.Equal("4.2.11.1", u.s_TinyBooter_version);
                Assert.True(loaded, u.richtextbox_log.Text);
                Assert.Equal("4.2.11.2", u.s_Firmware_version);
                Assert.Equal(2, u.richtextbox_log.Text.Split(new[] { "... successful!" }, StringSplitOptions.None).Length - 1);
                Assert.Equal(new[] { "G400_Board3" }, w.s_DeviceName);
                Assert.Null(w._deviceManager._mfdevice);
            }
        }

        // The step 3 page activated again while its update runs (focus back from another window,
        // or the Cerb Family menu entry clicked again) starts no second update.
        [Theory]
        [InlineData("G400_Board3", DeviceManager.RENVABEX_Device.Unknow)]
        [InlineData("Hydra_Board4", DeviceManager.RENVABEX_Device.Hydra)]
        [InlineData("Cerb-Family_Board5", DeviceManager.RENVABEX_Device.Cerberus)]
        public void FirmwareUpdate_Step3ActivatedAgainWhileUpdating_RunsOneUpdate(string board, DeviceManager.RENVABEX_Device kind)
        {
            using (Bench b = new Bench(board + " USB 4.2.11.2 4.2.11.1 1"))
            {
                TinyConfiguaration w = b.Open();
                BrariDex.Updater.Updater u = new BrariDex.Updater.Updater(kind, board);
                u.s_FirmwarePath_full = Path.Combine(b.Dir, "fw");
                WriteFirmware(u.s_FirmwarePath_full);
                u.SearchFirmwareFiles();
                Form step3, done;
                if (kind == DeviceManager.RENVABEX_Device.Hydra)
                {
                    w._hydraupdater_step3.hydra_updater = u;
                    step3 = w._hydraupdater_step3;
                    done = w._hydraupdater_stepdone;
                }
                else if (kind == DeviceManager.RENVABEX_Device.Cerberus)
                {
                    w._cerbupdater_step3.cerb_updater = u;
                    step3 = w._cerbupdater_step3;
                    done = w._cerbupdater_stepdone;
                }
                else
                {
                    w._other_step3.other_updater = u;
                    step3 = w._other_step3;
                    done = w._other_stepdone;
                }

                MethodInfo activated = typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance);
                activated.Invoke(step3, new object[] { EventArgs.Empty });
                activated.Invoke(step3, new object[] { EventArgs.Empty });
                Bench.PumpUntil(() => w.ActiveMdiChild == done, 60);

                Assert.Equal(2, u.richtextbox_log.Text.Split(new[] { "... successful!" }, StringSplitOptions.None).Length - 1);
                Assert.Equal("4.2.11.2", u.s_Firmware_version);
            }
        }

        [Fact]
        public void CerbFamily_FindsFirmwareInSdkFolderRegisteredInHKLM()
        {
            // Needs MONO_IOMAP=all (tests.runsettings): the code joins the folders with backslashes.
            using (Bench b = new Bench())
            {
                WriteFirmware(Path.Combine(b.Dir, "RENVABEX OSHW NETMF v4.2 SDK", "FEZ Cerb Family", "Firmware", "Non Ethernet"));
                // The code cuts the last 37 characters off the registered folder.
                b.RegisterSdk("/RENVABEX Premium NETMF v4.2 SDK\\Assem");

                BrariDex.Updater.Updater u = new BrariDex.Updater.Updater(DeviceManager.RENVABEX_Device.Cerberus);
                u.Init_RENVABEX_SDK_Path();

                Assert.Equal(2, u.firmware_files_count);
                Assert.Equal(new[] { "ER_CONFIG.hex", "ER_FLASH.hex" }, u.s_FirmwareFiles_full.Select(f => f.Split('/', '\\').Last()).OrderBy(n => n));
                Assert.Equal(2, u.s_SigFiles_full.Length);
            }
        }
    }
}
