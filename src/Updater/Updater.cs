/*
 * Runs firmware updates for .NET Micro Framework boards from a Windows Forms tool. It finds SDK
 * firmware folders through a registry value, collects TinyBooter and hex/sig files, talks to a
 * serial boot loader with one-letter commands and XModem, and deploys signed images through
 * MFDevice. A caller builds one Updater per device kind and assigns the RichTextBox, Label,
 * ProgressBar and ListView fields. It then fills the path and file fields through the registry
 * setup or the open-file dialogs, before it calls IsReadyToUpdate, isCorrectDevice, LoadTinyBooter
 * or LoadFirmware. The long operations report through DumpToOutput and SetProgressBar, which use
 * Invoke when they run off the UI thread. Paths, file arrays, counts, version strings and the open
 * serial port all live in instance fields, so one instance carries the state of one update
 * session.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Management;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using NETUtil;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using Microsoft.SPOT.Debugger;

using BrariDex.Updater.Common;

namespace BrariDex.Updater
{
    /// <summary>
    /// The public fields are this class's interface: the form assigns the UI controls and reads
    /// back paths, counts and versions. Nothing here creates the controls, so they must be assigned
    /// before any method that logs or moves the progress bar.
    /// </summary>
    public class Updater
    {
        /// <summary>
        /// Stays true until Init_RENVABEX_SDK_Path sets it.
        /// </summary>
        public  Boolean b_Is64BitOS = true;
        /// <summary>
        /// Static, so every Updater instance shares this flag.
        /// </summary>
        public static Boolean userUnderstandAndContinueUpdate = false;
        /// <summary>
        /// Static and shared by all instances. IsReadyToUpdate sets it true only when its checks
        /// pass, and isCorrectDevice sets it true while it runs.
        /// </summary>
        public static Boolean isThreadRunning = false;

        private const int TIMEOUT_COUNT_DOWN = 5;
        /// <summary>
        /// Scale of the progress bar in LoadTinyBooter. The boot loader wait loops and the XModem
        /// transfer both draw against it.
        /// </summary>
        private const int MAX_PROGRESS_BAR = 500;
        /// <summary>
        /// Number of polls, two seconds apart, that LoadFirmware makes while waiting for the board
        /// to come back after a reboot, so each wait lasts up to about 30 seconds.
        /// </summary>
        private const int RESET_COUNT_DOWN = 15;
        /// <summary>
        /// Budget of single-byte reads that GetVersionBL makes before it gives up waiting for its
        /// terminator byte.
        /// </summary>
        private int i_timeout_count_down = 0;

        /// <summary>
        /// ThreadReadSambaLog appends the process output here with no separators, and
        /// UpdateStatusSamba searches it.
        /// </summary>
        private String logsamba = "";
        /// <summary>
        /// Number of output reads done by ThreadReadSambaLog. UpdateStatusSamba scales it into a
        /// percentage.
        /// </summary>
        private int sambastep = 0;

        /// <summary>
        /// Chooses the SDK sub-folder, the WMI port description, the name to match in the device
        /// list, and several branches in the load methods.
        /// </summary>
        public DeviceManager.RENVABEX_Device currentDevice;
        /// <summary>
        /// Returned as the update name for the COM and Unknow device values, and compared with the
        /// combo box text in IsDeviceNeedUpdateStillConnecting.
        /// </summary>
        public string specialname = "Unknow-Device";
        
        /// <summary>
        /// Maps the device kind to the text that isCorrectDevice searches for in the listed device
        /// name. EMX and Spider share "EMX", and G120 and SpiderII share "G120". Any value not
        /// listed gives "", which isCorrectDevice treats as a match for any device.
        /// </summary>
        public string GetCurrentDeviceUpdateName()
        {
            switch(currentDevice)
            {
                case DeviceManager.RENVABEX_Device.EMX:
                case DeviceManager.RENVABEX_Device.Spider:
                    return "EMX";
                case DeviceManager.RENVABEX_Device.G120:
                case DeviceManager.RENVABEX_Device.SpiderII:
                    return "G120";
                case DeviceManager.RENVABEX_Device.Hydra:
                    return "Hydra";
                case DeviceManager.RENVABEX_Device.USBizi:
                    return "USBizi";
                case DeviceManager.RENVABEX_Device.Cerberus:
                    return "Cerb-Family";
                case DeviceManager.RENVABEX_Device.G400:
                    return "G400";
                case DeviceManager.RENVABEX_Device.COM:
                    return specialname;
                case DeviceManager.RENVABEX_Device.Unknow:
                    return specialname;
            }
            return "";
        }

        /// <summary>
        /// When no SDK folder applies, this holds prompt text instead of a path, and
        /// OpenDialogForTinyBooter still passes it as the dialog's InitialDirectory.
        /// </summary>
        public String s_TinyBooterPath_full = "";
        /// <summary>
        /// Holds either the folder searched for *.hex and *.sig files or prompt text.
        /// OpenDialogForFirmware also uses it as its starting folder.
        /// </summary>
        public String s_FirmwarePath_full = "";
        public String s_RENVABEX_SDK_Path = null;
        public ushort crc = 0;
        public Boolean ignoreWarningMsg = false;
        /// <summary>
        /// When false, isCorrectDevice prints the do-not-disconnect warning itself.
        /// </summary>
        public Boolean isNeedUpdateTinyBooter = false;
        /// <summary>
        /// Read only by Init_RENVABEX_SDK_Path, and only for Hydra and Cerberus, so it must be set
        /// before that call.
        /// </summary>
        public Boolean require_ethernet_firmware = false;

        /// <summary>
        /// Pairs a name with a ten-slot string array. The constructor leaves every slot null.
        /// </summary>
        public class DeviceCRC
        {
            public String name;
            public String[] crc;
            public DeviceCRC()
            {
                name = "";
                crc = new string[10];
            }
        }

        // info to update
        public String s_TinyBooterFile_full = "";
        public String s_MacAddress = "";
        /// <summary>
        /// Written to the board's USB configuration after a firmware update. LoadFirmware fills it
        /// from the connected board when it is empty.
        /// </summary>
        public String s_FriendlyName = "";
        public String s_BootLoader_version = "";
        /// <summary>
        /// GetTinyBooterVersion leaves null when no device appeared and "" when a device was listed
        /// but gave no version. Callers test for a non-empty value.
        /// </summary>
        public String s_TinyBooter_version = "";
        /// <summary>
        /// Success of LoadFirmware and the USBizi branch of LoadTinyBooter is judged by this being
        /// non-empty at the end.
        /// </summary>
        public String s_Firmware_version = "";

        /* for cerberus - start */
        public byte[] hex_firmware_cerberus_fixed;
        public byte[] sig_firmware_cerberus_fixed;
        public byte[] hex_config_cerberus_fixed;
        public byte[] sig_config_cerberus_fixed;
        /* for cerberus - end */

        public String[] s_FirmwareFiles_full;
        /// <summary>
        /// May hold null slots after OpenDialogForFirmware when a hex file has no matching .sig
        /// file next to it.
        /// </summary>
        public String[] s_SigFiles_full;
        private int tinybooter_file_count = 0;
        /// <summary>
        /// Number of firmware images to deploy. LoadFirmware treats its loop as complete only when
        /// it reaches this count and the count is above zero.
        /// </summary>
        public int firmware_files_count = 0;
        private int sig_files_count = 0;

        /* for Hydra - Start */
        public byte[] hydra_erasefirstsector_hex;
        /// <summary>
        /// Signature that goes with hydra_erasefirstsector_hex. It is written to sigfile.sig beside
        /// the hex file.
        /// </summary>
        public byte[] hydra_erasefirstsector_sig;
        /// <summary>
        /// Working directory captured by HydraEraseSectorZero. The temporary hex and sig files are
        /// written into it.
        /// </summary>
        private String s_current_folder;
        /* for Hydra - End */
        
        public RichTextBox richtextbox_log;
        public Label progress_tilte;
        public ProgressBar progressbar;
        /// <summary>
        /// Opened by OpenSerialPort and set back to null by CloseSerialPort. Code that needs the
        /// boot loader checks for null to learn whether a port is open.
        /// </summary>
        public SerialPort bootloader_serialport;
        /// <summary>
        /// Number of WMI serial ports matching the description. OpenSerialPort opens a port only
        /// when this is exactly 1.
        /// </summary>
        public int bootloader_serialport_count;
        /// <summary>
        /// Built fresh for each TinyBooter transfer over the currently open port.
        /// </summary>
        private XModem xmodem;

        /// <summary>
        /// Last line read from the process output. It starts as "" so the reading loops begin. Both
        /// ThreadReadSambaLog and UpdateStatusSamba stop once it becomes null.
        /// </summary>
        private String textAppOutput = "";

        /// <summary>
        /// Seconds left in GetTinyBooterVersion's wait for a device to appear.
        /// </summary>
        private int reset_countdown = 0;
        /// <summary>
        /// Must be started with redirected standard output before ThreadReadSambaLog reads from it.
        /// </summary>
        private Process proc;

        /// <summary>
        /// The special name is used as the update name for the COM and Unknow device values.
        /// </summary>
        public Updater(DeviceManager.RENVABEX_Device device, String special_name)
        {
            currentDevice = device;
            specialname = special_name;
        }

        /// <summary>
        /// Leaves specialname at "Unknow-Device".
        /// </summary>
        public Updater(DeviceManager.RENVABEX_Device device)
        {
            currentDevice = device;
        }

        /// <summary>
        /// Releases nothing. The serial port is freed only through CloseSerialPort.
        /// </summary>
        public void Dispose()
        {
            
        }


        ~Updater() 
        {
            
        }

        /// <summary>
        /// Filled by AddFirmwareFilesToListView with one row per parsed hex block.
        /// </summary>
        public ListView listViewFiles;

        /// <summary>
        /// Reads the SDK folder from the registry, then derives per-device firmware and TinyBooter
        /// folders and fills the file lists. Hydra and Cerberus read require_ethernet_firmware
        /// here. Unsupported devices, or a missing registry value, leave prompt text in both path
        /// fields.
        /// </summary>
        public void Init_RENVABEX_SDK_Path()
        {
            // Overwritten in both branches below. On 64-bit Windows the key sits under
            // Wow6432Node, where a 32-bit registry view is kept.
            String registersPath = @"SOFTWARE\Wow6432Node\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";
            if (!Environment.Is64BitOperatingSystem)
            {
                b_Is64BitOS = false;
                registersPath = @"SOFTWARE\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";
            }
            else
            {
                b_Is64BitOS = true;
                registersPath = @"SOFTWARE\Wow6432Node\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";
            }
            // A null result means the key or value was not found, and execution goes to the
            // prompt-text branch at the end.
            s_RENVABEX_SDK_Path = AccessRegister.FindRegisterValue(registersPath, 0);
            
            if(s_RENVABEX_SDK_Path != null)
            {
                if (currentDevice == DeviceManager.RENVABEX_Device.Spider || currentDevice == DeviceManager.RENVABEX_Device.EMX)
                {
                    // Drops the last 10 characters of the registry value and appends the device
                    // folder. For example, a 60-character value keeps its first 50 characters and
                    // then gets "EMX". A value shorter than 10 characters makes Substring throw.
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 10);
                    s_RENVABEX_SDK_Path += "EMX";
                    // EMX-family devices get both a TinyBooter folder and a firmware folder, and
                    // both are searched.
                    s_TinyBooterPath_full = s_RENVABEX_SDK_Path + "\\Firmware\\TinyBooter";
                    s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware";
                    SearchTinyBooterFile();
                    SearchFirmwareFiles();
                }
                else if (currentDevice == DeviceManager.RENVABEX_Device.SpiderII || currentDevice == DeviceManager.RENVABEX_Device.G120)
                {
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 10);
                    s_RENVABEX_SDK_Path += "G120";
                    s_TinyBooterPath_full = s_RENVABEX_SDK_Path + "\\Firmware\\TinyBooter";
                    s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware";
                    SearchTinyBooterFile();
                    SearchFirmwareFiles();
                }
                else if (currentDevice == DeviceManager.RENVABEX_Device.Hydra)
                {
                    // Cuts 37 characters (10 plus 27) and appends a sibling SDK folder. Hydra gets
                    // only a firmware folder, so TinyBooter fields keep their earlier values.
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 10 - 27);
                    s_RENVABEX_SDK_Path += @"RENVABEX OSHW NETMF v4.2 SDK\FEZ Hydra";
                    // The flag must be set before this call. It picks the Ethernet or Non Ethernet
                    // sub-folder of images.
                    if (require_ethernet_firmware)
                    {
                        s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware\\Firmware\\Ethernet";
                    }
                    else
                    {
                        s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware\\Firmware\\Non Ethernet";
                    }
                    SearchFirmwareFiles();
                }
                else if (currentDevice == DeviceManager.RENVABEX_Device.USBizi)
                {
                    // USBizi only searches for a TinyBooter file. The firmware arrays are not
                    // touched, and IsReadyToUpdate skips its file checks for this device.
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 37);
                    s_RENVABEX_SDK_Path += @"RENVABEX NETMF v4.1 SDK\USBizi";
                    s_TinyBooterPath_full = s_RENVABEX_SDK_Path + "\\Firmware";
                    SearchTinyBooterFile();
                }
                else if (currentDevice == DeviceManager.RENVABEX_Device.Cerberus)
                {
                    // Same 37-character cut as Hydra, but the firmware sub-folder sits one level
                    // higher, with no doubled Firmware folder.
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 10 - 27);
                    s_RENVABEX_SDK_Path += @"RENVABEX OSHW NETMF v4.2 SDK\FEZ Cerb Family";
                    if (require_ethernet_firmware)
                    {
                        s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware\\Ethernet";
                    }
                    else
                    {
                        s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware\\Non Ethernet";
                    }
                    SearchFirmwareFiles();
                }
                else if (currentDevice == DeviceManager.RENVABEX_Device.G400)
                {
                    // G400 gets only a firmware folder, with no TinyBooter search.
                    s_RENVABEX_SDK_Path = s_RENVABEX_SDK_Path.Substring(0, s_RENVABEX_SDK_Path.Length - 10);
                    s_RENVABEX_SDK_Path += @"G400";
                    s_FirmwarePath_full = s_RENVABEX_SDK_Path + "\\Firmware";
                    SearchFirmwareFiles();
                }
                else
                {
                    // Prompt text for any other device value. It later shows up as the starting
                    // folder of the open dialogs.
                    s_TinyBooterPath_full = "Select TinyBooter file...";
                    s_FirmwarePath_full = "Please browse to firmware file(s).";
                }
            }
            else
            {
                s_TinyBooterPath_full = "Select TinyBooter file...";
                s_FirmwarePath_full = "Please browse to firmware file(s).";
            }
        }

        /// <summary>
        /// Rebuilds the hex and sig arrays from the firmware folder. Each pattern is listed twice,
        /// once to size the array and once to fill it. If the folder is missing, the counts become
        /// 0 but the arrays keep their earlier contents. With 3 hex and 2 sig files the arrays have
        /// lengths 3 and 2, and IsReadyToUpdate then rejects the set. The hex/sig pairing by index
        /// relies on both listings coming back in matching order.
        /// </summary>
        public void SearchFirmwareFiles()
        {
            firmware_files_count = 0;
            sig_files_count = 0;
            if (Directory.Exists(s_FirmwarePath_full))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(s_FirmwarePath_full);
                FileInfo[] files = dirInfo.GetFiles("*.hex");
                foreach (FileInfo f in files) firmware_files_count++;
                files = dirInfo.GetFiles("*.sig");
                foreach (FileInfo f in files) sig_files_count++;
                s_FirmwareFiles_full = new String[firmware_files_count];
                s_SigFiles_full = new String[sig_files_count];
                int i = 0;
                files = dirInfo.GetFiles("*.hex");
                foreach (FileInfo f in files) s_FirmwareFiles_full[i++] = f.FullName;
                i = 0;
                files = dirInfo.GetFiles("*.sig");
                foreach (FileInfo f in files) s_SigFiles_full[i++] = f.FullName;

            }
        }

        /// <summary>
        /// Counts the TinyBooter files and remembers one path. If the folder is missing or empty,
        /// s_TinyBooterFile_full keeps whatever it held before.
        /// </summary>
        private void SearchTinyBooterFile()
        {
            tinybooter_file_count = 0;
            if (Directory.Exists(s_TinyBooterPath_full))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(s_TinyBooterPath_full);
                // If several *.RENVABEX files exist, the last one listed is kept, while
                // tinybooter_file_count counts all of them.
                FileInfo[] files = dirInfo.GetFiles("*.RENVABEX");
                foreach (FileInfo f in files)
                {
                    s_TinyBooterFile_full = f.FullName;
                    tinybooter_file_count++;
                }
            }
        }

        /// <summary>
        /// Erases sector 0 of a Hydra by deploying embedded hex/sig images through MFDevice. It
        /// needs exactly one listed device and a successful connection. If the device reports no
        /// build version but answers as TinyBooter, it records TinyBooterMode and returns false
        /// without erasing. Otherwise it returns true after Deploy, even when Deploy throws.
        /// </summary>
        public Boolean HydraEraseSectorZero(TinyConfiguaration tinyconfiguaration)
        {
            // Reset first, so after a false return TinyBooterMode marks only the TinyBooter exit.
            hydraCurrentMode = HydraDeviceMode.UnknowMode;
            DumpToOutput("Erasing sector 0...Please wait", true, null);
            hydra_erasefirstsector_hex = BrariDex.Properties.Resources.HydraEraseSectorZeroHex;
            hydra_erasefirstsector_sig = BrariDex.Properties.Resources.HydraEraseSectorZeroSig;
            s_current_folder = Directory.GetCurrentDirectory().ToString();
            // Overwrites any earlier hexfile.hex and sigfile.sig in the working directory. Deploy
            // reads these files by path.
            AccessFile.WriteBinaryToFile(s_current_folder + "\\hexfile.hex", hydra_erasefirstsector_hex, hydra_erasefirstsector_hex.Length);
            AccessFile.WriteBinaryToFile(s_current_folder + "\\sigfile.sig", hydra_erasefirstsector_sig, hydra_erasefirstsector_sig.Length);

            /* start deploy  */
            UInt32 outSize = 0;

            Thread.Sleep(200);
            // Progress is shown as a percentage of three steps: (1*100)/3 gives 33, step 2 gives
            // 66 and step 3 gives 100.
            int nSteps = 3;
            int currentStep = 1;

            SetProgressBar((currentStep * 100) / nSteps, 100, "Connecting to device... ");
            // Refreshes the device list before counting it, so the checks below see the devices
            // present now.
            tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);

            // More than one device is refused with a message, while zero devices returns false
            // silently.
            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count > 1)
            {
                MessageBox.Show("The Loader cannot be updated if more than one device is connected. Make sure that only one device is connected and that it is in bootloader mode.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count <= 0)
            {
                return false;
            }

              
            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count == 1)
            {
                if (!tinyconfiguaration._deviceManager.ConnectToDevice(0))
                {
                    MessageBox.Show(
                     "The USB driver may not have installed correctly. Re-installing the USB driver may solve this problem.\n" +
                     "Or you can try:\n" +
                     "- Power off you device.\n" +
                     "- Reset your PC.\n" +
                     "- Power on you device.\n" +
                     "- Then try to follow steps 1 to 2 again",
                     "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                ////////// for hydra...
                if (tinyconfiguaration._deviceManager._mfdevice != null)
                {
                    MFDevice dev = tinyconfiguaration._deviceManager._mfdevice;
                    currentStep = 2;
                    MFDevice.IMFDeviceInfo info = dev.MFDeviceInfo;
                    // A null SolutionBuildVersion leads to a TinyBooter probe. An answering
                    // OemMonitorInfo stops the method here without erasing.
                    if (info.SolutionBuildVersion == null)
                    {
                        if (dev.ConnectToTinyBooter())
                        {
                            if (dev.GetOemMonitorInfo() != null)
                            {
                                OemMonitorInfo oemInfo = dev.GetOemMonitorInfo();
                                if (oemInfo != null)
                                {
                                    hydraCurrentMode = HydraDeviceMode.TinyBooterMode;
                                    return false;
                                }
                            }
                        }
                    }
                    // Routes MFDevice deploy progress to the progress bar through
                    // device_OnProgress. The handler is not removed in this method.
                    dev.OnProgress += new MFDevice.OnProgressHandler(device_OnProgress);
                    SetProgressBar((currentStep * 100) / nSteps, 100, "Erasing sector 0...");
                    try
                    {
                        // Any exception from Deploy is swallowed, and outSize is not checked, so
                        // the method continues to report success.
                        dev.Deploy(s_current_folder + "\\hexfile.hex", s_current_folder + "\\sigfile.sig", ref outSize);
                    }
                    catch (Exception)
                    {
                    } 
                    currentStep = 3;
                    SetProgressBar((currentStep * 100) / nSteps, 100, null);
                    // Drops the connection after the erase so a later step can reconnect.
                    tinyconfiguaration._connectionform.DisconnectCurrentDevice();
                    return true;
                }
            }

            // Reached only when ConnectToDevice succeeds but leaves _mfdevice null.
            return false;

        }
        /// <summary>
        /// Appends the text on a new line in black, and sets the title unless it is null.
        /// </summary>
        public void DumpToOutput(String textlog, string text_progress_tilte)
        {
            DumpToOutput(textlog, true, System.Drawing.Color.Black,text_progress_tilte);
        }

        /// <summary>
        /// Same as above, but the caller chooses whether a line break comes first.
        /// </summary>
        public void DumpToOutput(String textlog, Boolean newLine, string text_progress_tilte)
        {
            DumpToOutput(textlog, newLine, System.Drawing.Color.Black,text_progress_tilte);
        }

        /// <summary>
        /// These delegates let DumpToOutput run each RichTextBox step through Invoke when it is
        /// called from a non-UI thread.
        /// </summary>
        private delegate void AppendTextRichTextBox(String text);
        private delegate void ScrollToCaretRichTextBox();
        private delegate void RefreshRichTextBox();
        private delegate void SetStartSelectionTextBox();
        private delegate void SetLenSelectionTextBox(int end);
        private delegate void SetColorSelectionTextBox(Color color);
        
        /// <summary>
        /// Puts the selection at the end of the text, so the colour set next applies to text
        /// appended afterwards.
        /// </summary>
        public void SetStartSelection()
        {
            richtextbox_log.SelectionStart = richtextbox_log.Text.Length;
        }
        public void SetLenSelection(int len)
        {
            richtextbox_log.SelectionLength = len;
        }
        public void SetColorSelectionT(Color color)
        {
            richtextbox_log.SelectionColor = color;
        }

        private delegate void SetText(String text);

        public void SetTextTitle(string text)
        {
            progress_tilte.Text = text;
        }

        /// <summary>
        /// Logs coloured text and/or sets the progress title, and skips whichever argument is null.
        /// Off the UI thread, each step is its own synchronous Invoke, in the same order as the
        /// direct path: refresh, optional line break, select at end, set colour, append, scroll.
        /// </summary>
        public void DumpToOutput(String textlog, Boolean newLine, Color color, string text_progress_tilte)
        {
            
            if (textlog != null)
            {
                if (richtextbox_log.InvokeRequired)
                {
                    AppendTextRichTextBox ap = new AppendTextRichTextBox(richtextbox_log.AppendText);
                    ScrollToCaretRichTextBox sc = new ScrollToCaretRichTextBox(richtextbox_log.ScrollToCaret);
                    RefreshRichTextBox ref1 = new RefreshRichTextBox(richtextbox_log.Refresh);
                    SetStartSelectionTextBox setstart = new SetStartSelectionTextBox(SetStartSelection);
                    SetLenSelectionTextBox setlensl = new SetLenSelectionTextBox(SetLenSelection);
                    SetColorSelectionTextBox setcolor = new SetColorSelectionTextBox(SetColorSelectionT);
                    richtextbox_log.Invoke(ref1);
                    // The line break goes before the text, so a false newLine continues the
                    // current line, as LoadFirmware does with "... successful!".
                    if (newLine) richtextbox_log.Invoke(ap, "\n");
                    richtextbox_log.Invoke(setstart);
                    richtextbox_log.Invoke(setlensl, textlog.Length);
                    richtextbox_log.Invoke(setcolor, color);
                    richtextbox_log.Invoke(ap, textlog);
                    richtextbox_log.Invoke(sc);

                }
                else
                {
                    richtextbox_log.Refresh();
                    if (newLine) richtextbox_log.AppendText("\n");
                    richtextbox_log.SelectionStart = richtextbox_log.Text.Length;
                    richtextbox_log.SelectionLength = textlog.Length;
                    richtextbox_log.SelectionColor = color;
                    richtextbox_log.AppendText(textlog);
                    richtextbox_log.ScrollToCaret();
                }
            }
            
            // Refresh and Update repaint the label at once, so the title shows even while the
            // caller blocks the UI in a long loop.
            if (text_progress_tilte != null)
            {
                if (progress_tilte.InvokeRequired)
                {
                    SetText st = new SetText(SetTextTitle);
                    CallFunctionEmptyParam ref2 = new CallFunctionEmptyParam(progress_tilte.Refresh);
                    CallFunctionEmptyParam update = new CallFunctionEmptyParam(progress_tilte.Update);
                    progress_tilte.Invoke(st, text_progress_tilte);
                    progress_tilte.Invoke(ref2);
                    progress_tilte.Invoke(update);
                }
                else
                {
                    progress_tilte.Text = text_progress_tilte;
                    progress_tilte.Refresh();
                    progress_tilte.Update();
                }
            }
        }

        /// <summary>
        /// Moves the bar without changing the title.
        /// </summary>
        public void SetProgressBar(int value, int max)
        {
             SetProgressBar(value, max, null);
        }

        /// <summary>
        /// Used with Invoke to set Value or Maximum from a worker thread.
        /// </summary>
        private delegate void SetValue(int value);
        private void SetProgressValue(int value)
        {
            progressbar.Value = value;
        }
        private void SetProgressMax(int max)
        {
            progressbar.Maximum = max;
        }
        
        /// <summary>
        /// Sets the bar's maximum before its value, because ProgressBar.Value must lie within the
        /// current range. Going from max 100 to (300, 500) works only in this order. A value above
        /// the new maximum still throws. A non-null title also updates the progress label.
        /// </summary>
        public void SetProgressBar(int value, int max,string tilte)
        {
            if (progressbar.InvokeRequired)
            {
                SetValue setValue = new SetValue(this.SetProgressValue);
                SetValue setMax = new SetValue(this.SetProgressMax);
                progressbar.Invoke(setMax, max);
                progressbar.Invoke(setValue, value);
            }
            else
            {
                progressbar.Maximum = max;
                progressbar.Value = value;
            }
            if (tilte != null)
            {
                // A null log text means only the label changes and nothing is appended to the log.
                DumpToOutput(null, tilte);
            }       
        }
        /// <summary>
        /// Closes and disposes the port and sets the field to null. The catch still disposes and
        /// clears it if Close throws, so the field is null afterwards in both paths.
        /// </summary>
        public void CloseSerialPort()
        {
            if (bootloader_serialport != null)
            {
                try
                {
                    if (bootloader_serialport.IsOpen)
                    {
                        bootloader_serialport.Close();
                    }
                    bootloader_serialport.Dispose();
                    bootloader_serialport = null;
                }
                catch
                {
                    bootloader_serialport.Dispose(); 
                    bootloader_serialport = null;
                }
            }
        }
        
        /// <summary>
        /// Finds boot loader serial ports through a WMI query on Win32_SerialPort descriptions,
        /// with a different set of descriptions for Hydra. It opens a port only when exactly one
        /// matches. The port is created with the reported MaxBaudRate, but BaudRate is then
        /// overwritten with 9600. The 5000 ms timeouts make a silent device throw TimeoutException,
        /// which LoadTinyBooter catches.
        /// </summary>
        public void OpenSerialPort()
        {
            try
            {
                ManagementObjectCollection comList;
                ManagementObjectSearcher searcher;
                bootloader_serialport_count = 0;
                if (currentDevice != DeviceManager.RENVABEX_Device.Hydra)
                {
                    searcher = new ManagementObjectSearcher("select DeviceID,MaxBaudRate from Win32_SerialPort where Description = \"RENVABEX Boot Loader Interface\"");
                }
                else
                {
                    searcher = new ManagementObjectSearcher("select DeviceID,MaxBaudRate from Win32_SerialPort where Description = \"ChipworkX Tinybooter Updater Driver\" or Description = \"GPS Camera Detect\" or Description = \"RENVABEX NETMF Debug Interface\"");
                }
                // The query runs once here to count, and Get is called again below to open the
                // port.
                comList = searcher.Get();
                
                foreach (ManagementBaseObject o in comList)
                {
                    bootloader_serialport_count++;
                }
                // No match or several matches both leave bootloader_serialport null, so
                // ConnectToBootLoader returns false.
                if (bootloader_serialport_count == 0)
                {
                    return;
                }
                if (bootloader_serialport_count > 1)
                {
                    return;
                }
                foreach (ManagementBaseObject weather in searcher.Get())
                {
                    // The WMI values arrive boxed: DeviceID as a string and MaxBaudRate as uint,
                    // so the value is unboxed as uint before the int cast.
                    bootloader_serialport = new SerialPort((string)weather["DeviceID"], (int)(uint)weather["MaxBaudRate"]);
                    bootloader_serialport.BaudRate = 9600;
                    bootloader_serialport.DataBits = 8;
                    bootloader_serialport.Parity = Parity.None;
                    bootloader_serialport.StopBits = StopBits.One;
                    bootloader_serialport.Handshake = Handshake.None;
                    bootloader_serialport.ReadTimeout = 5000;
                    bootloader_serialport.WriteTimeout = 5000;
                    bootloader_serialport.Open();
                }


            }
            catch
            {
                // A port that did not open is not kept.
                CloseSerialPort();
            }
        }

        /// <summary>
        /// Sends "V" and collects the reply one byte at a time until byte 0x0d arrives or five
        /// bytes have been read. The terminator is included in the returned text. A four-byte reply
        /// ending in 0x0d ends after four reads, while a longer reply is cut to five bytes. A Read
        /// timeout throws to the caller.
        /// </summary>
        public string GetVersionBL()
        {
            String text = "";
            // Starts at zero so the loop runs at least once.
            byte[] buffBL = new byte[1]; ;
            i_timeout_count_down = 5;
            bootloader_serialport.Write("V");
            while (buffBL[0] != 0x0d && i_timeout_count_down > 0)
            {
                bootloader_serialport.Read(buffBL, 0, 1);
                text += ConvertUtil.ConvertByteToString(buffBL);
                i_timeout_count_down--;
                Thread.Sleep(10);
            }
            return text;
        }

        /// <summary>
        /// Rebuilds the port from scratch. Returns true when the port of the single matching
        /// interface was opened.
        /// </summary>
        public Boolean ConnectToBootLoader()
        {
            DumpToOutput("Connecting... ", true, System.Drawing.Color.Black,null);

            // Closes before opening, so each connection attempt searches the ports again from
            // scratch.
            CloseSerialPort();
            OpenSerialPort();
            if (bootloader_serialport != null)
            {
                DumpToOutput("RENVABEX Boot Loader Interface found at Port#: " + bootloader_serialport.PortName, true, System.Drawing.Color.Blue,null);
                // Hydra skips the version query.
                if (currentDevice != DeviceManager.RENVABEX_Device.Hydra)
                {
                    DumpToOutput("RENVABEX Bootloader Version: " + GetVersionBL(), true, System.Drawing.Color.Blue,null);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Any exception from the probe is treated as no device connected.
        /// </summary>
        public Boolean IsAnyNETMFDeviceConnected(TinyConfiguaration tinyconfiguaration)
        {
            try
            {
                if (tinyconfiguaration.IsAnyMFDeviceConnected() == true)
                {
                    return true;
                }
                else
                    return false;
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Replaces TinyBooter through the serial boot loader. It connects, refuses if a NETMF
        /// device is also visible, and asks the user to confirm. It then sends "E" and waits for
        /// 0x3F, sends "Y" and waits for 0x4C, sends "X" and waits for 0x43. After that it
        /// transfers the file by XModem, waits for 0x0d and closes the port. Success is confirmed
        /// afterwards by reading a version back over NETMF.
        /// </summary>
        public Boolean LoadTinyBooter(TinyConfiguaration tinyconfiguaration)
        {
            if (ConnectToBootLoader() == true)
            {
                // A board already answering as a NETMF device makes the boot loader update stop
                // here.
                if (IsAnyNETMFDeviceConnected(tinyconfiguaration) == true)
                {
                    MessageBox.Show("The Loader cannot be updated if more than one device is connected. Make sure that only one device is connected and that it is in bootloader mode.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                if (MessageBox.Show("All data will be deleted. Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
                {
                    return false;
                }
             

                DumpToOutput("Device will be updated automatically! DO NOT disconnect or turn off the device!", true, Color.Red,null);
                DumpToOutput("Updating TinyBooter. Please wait... ", true, Color.Black,null);

                int step = 0;
                int max = MAX_PROGRESS_BAR;
                int count = 0;
                step = 0;
                SetProgressBar(step, max); 
                
                DumpToOutput(null, true, Color.Black, "Erasing... ");
                Byte[] buffBL = new byte[1];
                buffBL[0] = 0x00;
                // Each wait loop below discards bytes until the expected one arrives. A read
                // timeout ends the update with a message and false.
                bootloader_serialport.Write("E");

                while (buffBL[0] != 0x3F)
                {
                    try
                    {
                        bootloader_serialport.Read(buffBL, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("No response from device ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Thread.Sleep(1);
                }
                buffBL[0] = 0x00;
                bootloader_serialport.Write("Y");
                // Moves the bar by one per byte received while waiting. After 120 bytes it shows
                // 120 of 500.
                while (buffBL[0] != 0x4C)
                {
                    try
                    {
                        bootloader_serialport.Read(buffBL, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("No response from device ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    count++;
                    SetProgressBar(count, max); 
                    Thread.Sleep(1);
                }
                // Snaps the bar to full once the awaited byte arrives.
                SetProgressBar(max, max); 
                buffBL[0] = 0x00;
                bootloader_serialport.Write("X");
                while (buffBL[0] != 0x43)
                {
                    try
                    {
                        bootloader_serialport.Read(buffBL, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("No response from device ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                        return false;
                    }
                    Thread.Sleep(1);
                }
             
                xmodem = new XModem(bootloader_serialport);
                // XModem reports each packet through xmodem_PacketSent, which moves the progress
                // bar.
                xmodem.PacketSent += new XModem.SendEventHandler(xmodem_PacketSent);

                SetProgressBar(0, max);
                DumpToOutput(null, true, System.Drawing.Color.Black, "Deploying TinyBooter... ");
                Byte[] tinyBooter = AccessFile.ReadBinaryFile(s_TinyBooterFile_full);
                // The return value is the number of bytes sent. Anything short of the file length
                // counts as an interrupted transfer.
                int Sent = xmodem.XmodemTransmit(tinyBooter, tinyBooter.Length, true);
                if (Sent != tinyBooter.Length)
                {
                    MessageBox.Show("Interrupt while deploying. Updating failed! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                buffBL[0] = 0x00;
                // Byte 0x0d after the transfer is taken as the end of the boot loader exchange.
                while (buffBL[0] != 0x0d)
                {
                    try
                    {
                        bootloader_serialport.Read(buffBL, 0, 1);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("No response from device ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    Thread.Sleep(1);

                }
                SetProgressBar(max, max);
                // The port is released before the device is reached again over NETMF.
                CloseSerialPort();

                if (currentDevice != DeviceManager.RENVABEX_Device.USBizi)
                {
                    DumpToOutput("Rebooting...", true, "Please wait while rebooting in TinyBooter mode...");
                    // Gives the device two seconds before GetTinyBooterVersion starts polling.
                    Thread.Sleep(2000);
                    GetTinyBooterVersion(tinyconfiguaration);
                    // Success requires a non-empty TinyBooter version, so null (no device) and ""
                    // (no reply) both lead to the driver message.
                    if (s_TinyBooter_version != null && s_TinyBooter_version.Length > 0)
                    {
                        DumpToOutput("TinyBooter updated sucessfully. Version: " + s_TinyBooter_version, true, Color.Blue,null);
                        return true;
                    }
                    else
                    {
                        MessageBox.Show(
                         "The USB driver may not have installed correctly. Re-installing the USB driver may solve this problem.\n" +
                         "Or you can try:\n" +
                         "- Power off you device.\n" +
                         "- Reset your PC.\n" +
                         "- Power on you device.\n" +
                         "- Then try to follow steps 1 to 2 again",
                         "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    // USBizi checks the firmware version instead of the TinyBooter version. Any
                    // exception there is ignored, and the empty version then reports failure.
                    DumpToOutput("Executing application... ", true, "Executing application... ");
                    try
                    {
                        GetFirmwareVersion(tinyconfiguaration);
                    }
                    catch (Exception) { }
                    if (s_Firmware_version != null && s_Firmware_version.Length > 0)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Can not run the firmware. Updating failed! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            else
            {
                // Shown when no single boot loader port could be opened.
                BootloaderError TBerror = new BootloaderError();
                TBerror.ShowDialog();
                return false;
            }
        }

        /// <summary>
        /// Adapts XModem's packet event to the progress bar. The text and caption are ignored.
        /// </summary>
        private void xmodem_PacketSent(int value, int total, string text, string caption, bool isProcessDone)
        {
            SetProgressBar(value, total);
        }

        /// <summary>
        /// Deploys every hex/sig pair to the connected device, in array order. Then it starts the
        /// application, rewrites the friendly name, waits for the reboot and reads the firmware
        /// version back. The result is true only when a non-empty version is available at the end.
        /// G400 is reconnected before running the application and has its name written after the
        /// reboot. Other devices have the name written first.
        /// </summary>
        public Boolean LoadFirmware(TinyConfiguaration tinyconfiguaration)
        {
            Boolean no_error = false;
            // The name written back after the update is the board's own, unless one was set.
            if (s_FriendlyName.Length == 0)
                s_FriendlyName = tinyconfiguaration._connectionform.GetFriendlyName() ?? "";
            DumpToOutput("Updating Firmware. Please wait... ", true,null);

            // Drops any existing connection, so the connection below starts fresh.
            tinyconfiguaration._connectionform.DisconnectCurrentDevice(true);
            tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);

            // An empty device list shows the TinyBooterError dialog.
            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count <= 0)
            {
                TinyBooterError TBerror = new TinyBooterError();
                TBerror.ShowDialog();
                return false;
            }
            if (!tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
            {
                MessageBox.Show(
                       "The USB driver may not have installed correctly. Re-installing the USB driver may solve this problem.\n" +
                       "Or you can try:\n" +
                       "- Power off you device.\n" +
                       "- Reset your PC.\n" +
                       "- Power on you device.\n" +
                       "- Then try to follow steps 1 to 2 again",
                       "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                tinyconfiguaration._deviceManager._mfdevice.OnProgress += new MFDevice.OnProgressHandler(device_OnProgress);

                // Declared outside the loop so its final value shows how many files were deployed.
                int i = 0;
                // The loop stops at the first Deploy that returns false or throws. An exception
                // also unhooks the progress handler.
                for (; i < firmware_files_count; i++)
                {
                    try
                    {
                        UInt32 outSize = 0;
                        DumpToOutput("Deploying " + s_FirmwareFiles_full[i], true,null);
                        if (tinyconfiguaration._deviceManager._mfdevice.Deploy(s_FirmwareFiles_full[i], s_SigFiles_full[i], ref outSize))
                        {
                            DumpToOutput("... successful! ", false,null);
                        }
                        else
                        {
                            DumpToOutput("... fail! ", false,null);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        tinyconfiguaration._deviceManager._mfdevice.OnProgress -= new MFDevice.OnProgressHandler(device_OnProgress);
                        break;
                    }
                }
                // Success needs every file deployed and at least one file. With 3 files and a
                // failure on the second, i ends at 1 and the message below is shown. Zero files
                // also fails.
                if (i == firmware_files_count && i > 0)
                {
                    no_error = true;
                }

                if (no_error == true)
                {
                    try
                    {
                        DumpToOutput("Executing application... ", true, "Executing application... ");
                        // Progress from later connections is unhooked, so the reboot phase drives
                        // the bar only through its own calls.
                        tinyconfiguaration._deviceManager._mfdevice.OnProgress -= new MFDevice.OnProgressHandler(device_OnProgress);
                        Boolean isChangeDeviceName = true;
                        // The name is rewritten when it differs from s_FriendlyName or cannot be
                        // read (null). EMX and G120 always have it rewritten.
                        string device_name_temp = tinyconfiguaration._connectionform.GetFriendlyName();
                        // Filled here from the SDK. GetFirmwareVersion later clears it and
                        // replaces it with the device value if the final reconnect succeeds. If
                        // that call throws after clearing, the catch leaves it empty and the
                        // update reports failure.
                        s_Firmware_version = tinyconfiguaration._connectionform.GetCurrentFirmwareInSDK();
                        if (device_name_temp != null)
                        {
                            if (s_FriendlyName.CompareTo(device_name_temp) == 0)
                            {
                                isChangeDeviceName = false;
                            }
                        }
                        
                        if (currentDevice != DeviceManager.RENVABEX_Device.G400)
                        {
                            if (isChangeDeviceName == true || currentDevice == DeviceManager.RENVABEX_Device.EMX || currentDevice == DeviceManager.RENVABEX_Device.G120)// to update version
                            {
                                try
                                {
                                    MFUsbConfiguration devboard = new MFUsbConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                                    if (devboard != null)
                                    {
                                        DumpToOutput("Updating friendly name... ", true, "Updating friendly name... ");
                                        // Load, then set Name, then Save, so the rest of the
                                        // stored USB configuration is written back unchanged.
                                        devboard.Load();
                                        devboard.Name = s_FriendlyName;
                                        devboard.Save();
                                    }
                                }
                                catch
                                {
                                    // A failed name write only shows a message and does not change
                                    // the result.
                                    MessageBox.Show("Failed while updating friendly name! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            tinyconfiguaration._connectionform.DisConnectAndRunCLR();
                        }
                        else
                        {
                            tinyconfiguaration._connectionform.DisconnectCurrentDevice();
                            Thread.Sleep(1000);
                            tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);
                            Thread.Sleep(2000);
                            // G400 is disconnected, re-listed and reconnected with a short pause
                            // on each side before the CLR is started.
                            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex,1,true))
                            {
                                tinyconfiguaration._connectionform.DisConnectAndRunCLR();
                            }
                            Thread.Sleep(2000);
                        }

                        int reboot_step = 0;

                        // Polls every two seconds, up to RESET_COUNT_DOWN times, until the list
                        // has an entry at _currentDeviceIndex again. If it never appears, the loop
                        // simply ends and the steps below still run.
                        for (; reboot_step < RESET_COUNT_DOWN; reboot_step++)
                        {
                            SetProgressBar(reboot_step, RESET_COUNT_DOWN, "Rebooting...");
                            Thread.Sleep(2000);
                            tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);
                            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count > tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                            {
                                SetProgressBar(RESET_COUNT_DOWN, RESET_COUNT_DOWN, "Rebooting...");
                                break;
                            }
                        }
                        

                        // For G400 the name is written only after the first reboot, followed by a
                        // second wait loop of the same shape.
                        if (currentDevice == DeviceManager.RENVABEX_Device.G400 && isChangeDeviceName == true)
                        {
                            DumpToOutput("Updating friendly name... ", true, "Updating friendly name... ");
                            MFDevice mfdevice = null;
                            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex))
                            {
                                mfdevice = tinyconfiguaration._deviceManager._mfdevice;
                                MFUsbConfiguration devboard = new MFUsbConfiguration(mfdevice);
                                if (devboard != null)
                                {
                                    devboard.Load();
                                    devboard.Name = s_FriendlyName;
                                    devboard.Save();

                                    Thread.Sleep(2000);
                                    tinyconfiguaration._connectionform.DisconnectCurrentDevice();
                                    Thread.Sleep(1000);
                                    // Reuses reboot_step and starts it again from 0 for the second
                                    // wait.
                                    for (reboot_step = 0; reboot_step < RESET_COUNT_DOWN; reboot_step++)
                                    {
                                        SetProgressBar(reboot_step, RESET_COUNT_DOWN, "Rebooting...");
                                        Thread.Sleep(2000);
                                        tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);
                                        if (tinyconfiguaration._deviceManager._listCurrentDevices.Count > tinyconfiguaration._currentDeviceIndex && tinyconfiguaration._currentDeviceIndex != -1)
                                        {
                                            SetProgressBar(RESET_COUNT_DOWN, RESET_COUNT_DOWN, "Rebooting...");
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // GetFirmwareVersion disposes the MFDevice it reads from, so this is the
                        // last use of the connection.
                        if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 2, false) == true)
                        {
                            DumpToOutput("Finishing....", true, "Finishing....");
                            GetFirmwareVersion(tinyconfiguaration);
                        }

                        tinyconfiguaration._connectionform.DisconnectCurrentDevice(true);

                    }
                    catch { }
                    if (s_Firmware_version != null && s_Firmware_version.Length > 0)
                    {
                        return true;
                    }
                    else
                    {
                        MessageBox.Show("Can not run the firmware. Updating failed! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("Interrupt while deploying. Updating failed! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }
            else
            {
                MessageBox.Show(
                      "The USB driver may not have installed correctly. Re-installing the USB driver may solve this problem.\n" +
                      "Or you can try:\n" +
                      "- Power off you device.\n" +
                      "- Reset your PC.\n" +
                      "- Power on you device.\n" +
                      "- Then try to follow steps 1 to 2 again",
                      "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Reads the process output line by line until ReadLine returns null at the end of the
        /// stream. The final null also adds one to sambastep. Every line is appended to logsamba
        /// with no separator.
        /// </summary>
        private void ThreadReadSambaLog()
        {
            sambastep = 0;
            logsamba = "";

            while (textAppOutput != null)
            {
                textAppOutput = proc.StandardOutput.ReadLine();
                logsamba += textAppOutput;
                sambastep++;
            }
        }

        /// <summary>
        /// Animates the bar while process output is read. Once a second it advances step and counts
        /// down a timer that starts at 2:59. It shows "Erasing: 0x"/"Writing: 0x" lines without
        /// their first five characters, or an estimate message otherwise. The loop runs until
        /// textAppOutput becomes null.
        /// </summary>
        private void UpdateStatusSamba()
        {

            int step = 0;
            int max = 100;
            int min = 2;
            int sec = 59;
            while (textAppOutput != null)
            {
                String txt = textAppOutput;
                step++;
                // Step wraps from 99 to 0, so it stays within the bar's maximum of 100.
                if (step == 99)
                {
                    step = 0;
                }
                Thread.Sleep(1000);
                // The seconds count down only while minutes are left. After 60 ticks the time
                // reads 1:59, and after 120 ticks minutes reach 0 and the seconds stop.
                if (min != 0)
                {
                    sec--;
                }
                if (sec == -1)
                {
                    sec = 59;
                    min--;
                }
                if (min > 0)
                {
                    if (ConvertUtil.FindSubString(txt, "Erasing: 0x") || ConvertUtil.FindSubString(txt, "Writing: 0x"))
                    {
                        SetProgressBar(step, max, txt.Substring(5, txt.Length - 5));
                    }
                    else
                    {
                        SetProgressBar(step, max, "Analyzing... (it takes about " + min + " minute(s) " + sec + " seconds)");
                    }
                }
                else
                {
                    if (ConvertUtil.FindSubString(txt, "Erasing: 0x") || ConvertUtil.FindSubString(txt, "Writing: 0x"))
                    {
                        SetProgressBar(step, max, txt.Substring(5, txt.Length - 5));
                    }
                    else
                    {
                        SetProgressBar(step, max, "Analyzing... (it takes less than 1 minute)");
                    }
                }
            }
            while (textAppOutput != null && !ConvertUtil.FindSubString(this.logsamba, "Please Reset the Device"))
            {
                // Turns the line count into a percentage of 757 lines. For example, 378 lines
                // gives 378*100/757 = 49.
                step = this.sambastep * 100 / 757;
                SetProgressBar(step, 100, textAppOutput.Substring(3, textAppOutput.Length - 3));
            }
            SetProgressBar(100, 100);
        }

        public void GetTinyBooterVersion(TinyConfiguaration tinyconfiguaration)
        {
            // Waits up to seven seconds and applies no name filter.
            GetTinyBooterVersion(tinyconfiguaration, 7);
        }

        public void GetTinyBooterVersion(TinyConfiguaration tinyconfiguaration,int timeout_second)
        {
            GetTinyBooterVersion(tinyconfiguaration,timeout_second,"");
        }

        /// <summary>
        /// Reads the TinyBooter version into s_TinyBooter_version. While the device list is empty,
        /// it retries once a second for up to timeout_second passes. Each pass reconnects and calls
        /// ConnectToTinyBooter on any device it gets. With timeout_second 5, the first pass shows 1
        /// of 5 on the bar.
        /// </summary>
        public void GetTinyBooterVersion(TinyConfiguaration tinyconfiguaration, int timeout_second, string specialdevicename)
        {
            tinyconfiguaration._connectionform.DisconnectCurrentDevice(true);
            tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);
            reset_countdown = timeout_second;
            while (tinyconfiguaration._deviceManager._listCurrentDevices.Count <= 0 && reset_countdown > 0)
            {
                tinyconfiguaration._connectionform.DisconnectCurrentDevice(true);
                tinyconfiguaration._connectionform.RefreshDeviceNameInList(false);
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex,1,false) == true)
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        MFDevice mfdevice = tinyconfiguaration._deviceManager._mfdevice;
                        mfdevice.ConnectToTinyBooter();
                    }
                }
                reset_countdown--;
                Thread.Sleep(1000);
                SetProgressBar(timeout_second - reset_countdown, timeout_second, "Please wait...");
            }

            // Still no device, so the version is set to null. Otherwise it starts as "" and stays
            // empty unless OemMonitorInfo supplies a version.
            if (tinyconfiguaration._deviceManager._listCurrentDevices.Count < 1)
            {
                s_TinyBooter_version = null;
            }
            else
            {
                s_TinyBooter_version = "";
                // The name only controls the log messages here. isCorrectDevice does the actual
                // check, and _currentDeviceIndex must be a valid index into the list.
                if (specialdevicename.Length > 0)
                {
                    if (ConvertUtil.FindSubString(tinyconfiguaration._deviceManager._listCurrentDevices[tinyconfiguaration._currentDeviceIndex].Name.ToString(), specialdevicename))
                    {
                        DumpToOutput(tinyconfiguaration._deviceManager._listCurrentDevices[tinyconfiguaration._currentDeviceIndex].Name.ToString()+ " is connected", true,  System.Drawing.Color.Blue,"");
                        DumpToOutput("Please wait while rebooting in TinyBooter mode...", true, "");


                    }
                }
                SetProgressBar(20, 100, "Please wait...");
                // Progress marks 20, 40, 70 and 99 follow the connect, the TinyBooter handshake
                // and the info read. The device is disconnected once the version has been read.
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex) == true)
                {
                    OemMonitorInfo oemInfo = null;
                    MFDevice dev = tinyconfiguaration._deviceManager._mfdevice;
                    SetProgressBar(40, 100, "Please wait...");
                    if (dev.ConnectToTinyBooter())
                    {
                        SetProgressBar(70, 100, "Please wait...");
                        oemInfo = dev.GetOemMonitorInfo();
                        if (oemInfo != null) s_TinyBooter_version = oemInfo.Version.ToString();
                        SetProgressBar(99, 100, "Please wait...");
                        tinyconfiguaration._connectionform.DisconnectCurrentDevice(true);
                        SetProgressBar(0, 100, "");
                    }
                }

            }
        }

        /* read firmware version */
        public void GetFirmwareVersion(TinyConfiguaration tinyconfiguaration)
        {
            s_Firmware_version = "";
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                MFDevice mfdev = tinyconfiguaration._deviceManager._mfdevice; 
                MFDevice.IMFDeviceInfo info = mfdev.MFDeviceInfo;
                s_Firmware_version = info.SolutionBuildVersion.ToString();
                info = null;
                mfdev.Dispose();
                mfdev = null;
            }
        }

        /// <summary>
        /// Narrows MFDevice's long progress values to int for the ProgressBar.
        /// </summary>
        private void device_OnProgress(long value, long total, string status)
        {
            SetProgressBar((int)value, (int)total, status);
        }

        /// <summary>
        /// Lets the user pick one TinyBooter file. On OK it stores the file and its folder. On
        /// cancel both fields keep their values.
        /// </summary>
        public DialogResult OpenDialogForTinyBooter()
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                DefaultExt = "*.RENVABEX",
                CheckFileExists = true,
                Filter = "RENVABEX files (*.RENVABEX)|*.RENVABEX",
                FilterIndex = 0,
                Multiselect = false,
                InitialDirectory = s_TinyBooterPath_full
            };
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                // Finds the last backslash and keeps the folder without it. For example,
                // "C:\a\b.RENVABEX" gives "C:\a"; a name with no backslash gives "".
                int ltr = dlg.FileName.Length - 1;
                for (; ltr > 0; ltr--)
                {
                    if (dlg.FileName[ltr] == '\\')
                    {

                        break;
                    }
                }
                s_TinyBooterPath_full = dlg.FileName.Substring(0, ltr);
                s_TinyBooterFile_full = dlg.FileName;
                return DialogResult.OK;
               
            }
            else
            {
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Replaces the firmware list with the user's multi-selection and takes the folder from the
        /// first file. It builds each signature path by replacing the last three characters with
        /// "sig", so "C:\fw\a.hex" gives "C:\fw\a.sig". A missing .sig leaves a null slot, so both
        /// arrays keep the same length. sig_files_count is not updated here.
        /// </summary>
        public DialogResult OpenDialogForFirmware()
        {
            OpenFileDialog dlg = new OpenFileDialog
            {
                CheckFileExists = true,
                Filter = "HEX files (*.hex)|*.hex",
                FilterIndex = 0,
                Multiselect = true,
                InitialDirectory = s_FirmwarePath_full
            };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                String fileName = dlg.FileNames[0];
                int ltr = fileName.Length - 1;
                // The loop stops at index 1, so a name without a backslash gives an empty folder.
                for (; ltr > 0; ltr--)
                {
                    if (fileName[ltr] == '\\')
                    {
                        break;
                    }
                }
                s_FirmwarePath_full = fileName.Substring(0, ltr);
                s_FirmwareFiles_full = dlg.FileNames;
                firmware_files_count = s_FirmwareFiles_full.Length;
                if (s_FirmwareFiles_full != null && s_FirmwareFiles_full.Length > 0)
                {
                    s_SigFiles_full = new String[s_FirmwareFiles_full.Length];
                    ltr = 0;
                    for (; ltr < s_FirmwareFiles_full.Length; ltr++)
                    {
                        // The cut ignores case, so "A.HEX" becomes "A.sig".
                        String temp = s_FirmwareFiles_full[ltr].Substring(0, s_FirmwareFiles_full[ltr].Length - 3)+ "sig";
                        if(File.Exists(temp))
                        {
                            s_SigFiles_full[ltr] = temp;
                        }
                    }
                    
                }
                return DialogResult.OK;
            }
            else
            {
                return DialogResult.Cancel;
            }
        }

        /// <summary>
        /// These delegates let the list view be cleared or filled through Invoke from a worker
        /// thread.
        /// </summary>
        private delegate void ClearItem();

        private void ClearListViewItem()
        {
            listViewFiles.Items.Clear();
        }

        private delegate void AddItem(ListViewItem item);

        private void AddListViewItem(ListViewItem item)
        {
            listViewFiles.Items.Add(item);
        }

        /// <summary>
        /// Fills the list view with one row per data block of each firmware file, as parsed by
        /// SRecordFile.Parse. Each row holds the file name, full path, block address, block length
        /// and last write time. A block at 0x8000 holding 256 bytes shows "0x00008000" and
        /// "0x00000100". With no files, a single placeholder row is shown, and the message box is
        /// skipped for the Unknow device.
        /// </summary>
        public void AddFirmwareFilesToListView()
        {
            if (s_FirmwareFiles_full != null && s_FirmwareFiles_full.Length > 0)
            {
                if (listViewFiles.InvokeRequired)
                {
                    ClearItem clr = new ClearItem(ClearListViewItem);
                    listViewFiles.Invoke(clr);
                }
                else
                {
                    listViewFiles.Items.Clear();
                }
                
                for (int i = 0; i < s_FirmwareFiles_full.Length; i++)
                {
                    System.IO.FileInfo fi2;
                    fi2 = new System.IO.FileInfo(s_FirmwareFiles_full[i]);
                    ArrayList blocks = new ArrayList();
                    // Parse errors are not caught here and propagate to the caller.
                    SRecordFile.Parse(fi2.FullName, blocks, null);
                    foreach (SRecordFile.Block block in blocks)
                    {
                        ListViewItem item = new ListViewItem(fi2.Name);
                        item.SubItems.Add(fi2.FullName);

                        item.SubItems.Add("0x" + block.address.ToString("x08"));
                        item.SubItems.Add("0x" + block.data.Length.ToString("x08"));
                        item.SubItems.Add(fi2.LastWriteTime.ToString());

                        if (listViewFiles.InvokeRequired)
                        {
                            AddItem add = new AddItem(AddListViewItem);
                            listViewFiles.Invoke(add, item);
                        }
                        else
                        {
                            listViewFiles.Items.Add(item);
                        }
                    }

                }
            }
            else
            {
                if (currentDevice != DeviceManager.RENVABEX_Device.Unknow)
                    MessageBox.Show("Please browse to firmware file(s).", "Error ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                if (listViewFiles.InvokeRequired)
                {
                    ClearItem clr = new ClearItem(ClearListViewItem);
                    listViewFiles.Invoke(clr);
                }
                else
                {
                    listViewFiles.Items.Clear();
                }
                ListViewItem item = new ListViewItem("No files are selected!");
                if (listViewFiles.InvokeRequired)
                {
                    AddItem add = new AddItem(AddListViewItem);
                    listViewFiles.Invoke(add, item);
                }
                else
                {
                    listViewFiles.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Splits a MAC string on ':' or '-' and drops empty parts. It returns null if there are
        /// more than maxlen parts or any part is not a hex byte. "00-1A-2B" with maxlen 6 gives
        /// three bytes, since fewer parts are accepted. "1FF" parses to 511, overflows a byte, and
        /// gives null.
        /// </summary>
        private byte[] DashedHexToMac(string mac,int maxlen)
        {
            string[] strArray = mac.Split(new char[] { ':', '-' }, StringSplitOptions.RemoveEmptyEntries);
            if (strArray.Length > maxlen)
                return null;
            byte[] buff = new byte[strArray.Length];
            try
            {
                for (int i = 0; i < strArray.Length; i++)
                {
                    buff[i] = System.Byte.Parse(strArray[i], System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch
            {
                return null;
            }
            return buff;
        }

        /// <summary>
        /// Checks the firmware set before an update and sets isThreadRunning true only when it
        /// passes. USBizi passes with any non-null array. Other devices need every hex and sig file
        /// to exist and at least as many sig files as hex files.
        /// </summary>
        public Boolean IsReadyToUpdate(TinyConfiguaration tinyconfiguaration)
        {
            isThreadRunning = false;

            if (s_FirmwareFiles_full == null)
            {
                MessageBox.Show("Firmware image files do not exist! ", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                if (currentDevice != DeviceManager.RENVABEX_Device.USBizi)
                {
                    for (int i = 0; i < s_FirmwareFiles_full.Length; i++)
                    {
                        if (File.Exists(s_FirmwareFiles_full[i]) == false)
                        {
                            MessageBox.Show("Can not load file: \n" + s_FirmwareFiles_full[i], "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    // A null slot left by OpenDialogForFirmware fails File.Exists and shows "Can
                    // not load file".
                    for (int i = 0; i < s_SigFiles_full.Length; i++)
                    {
                        if (File.Exists(s_SigFiles_full[i]) == false)
                        {
                            MessageBox.Show("Can not load file: \n" + s_SigFiles_full[i], "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    // Two hex files with one sig file is rejected. Extra sig files are accepted.
                    if (s_SigFiles_full.Length < s_FirmwareFiles_full.Length)
                    {
                        MessageBox.Show("The total number of Hex files is larger than the total number of Sig files.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
            }
            isThreadRunning = true;
            return true;
        }

        /// <summary>
        /// Confirms that the device found in TinyBooter matches this updater. The match passes when
        /// the update name is empty, or the listed name at _currentDeviceIndex contains the update
        /// name or "COM". A match returns true straight away, which leaves isThreadRunning true.
        /// Every other path, including exceptions, ends with the flag false and a false result.
        /// </summary>
        public Boolean isCorrectDevice(TinyConfiguaration tinyconfiguaration)
        {
            Boolean rt = false;
            isThreadRunning = true;
            
            try
            {
                if(isNeedUpdateTinyBooter == false)
                    DumpToOutput("Device will be updated automatically! DO NOT disconnect or turn off the device!\n", true, Color.Red, null);
                
                string specialdevicename = this.GetCurrentDeviceUpdateName();
                
                DumpToOutput("Connecting to device... ", true, null);
                
                // Uses a five-second wait and the update name, so the log reports the matching
                // device while it waits.
                GetTinyBooterVersion(tinyconfiguaration, 5, specialdevicename);
                
                if (s_TinyBooter_version != null && s_TinyBooter_version.Length > 0)
                {
                    if (tinyconfiguaration != null && tinyconfiguaration._deviceManager != null && tinyconfiguaration._deviceManager._listCurrentDevices != null && tinyconfiguaration._deviceManager._listCurrentDevices.Count > 0)
                    {
                        // For a G120 updater the text is "G120", so any listed name containing it
                        // passes. The Unknow device matches on its special name or on "COM".
                        if ((specialdevicename != null && specialdevicename.Length == 0) || ConvertUtil.FindSubString(tinyconfiguaration._deviceManager._listCurrentDevices[tinyconfiguaration._currentDeviceIndex].Name, specialdevicename) || ConvertUtil.FindSubString(tinyconfiguaration._deviceManager._listCurrentDevices[tinyconfiguaration._currentDeviceIndex].Name, "COM"))
                        {
                            DumpToOutput("Found TinyBooter version:  " + s_TinyBooter_version + "\n", true, Color.Blue,null);
                            if (ignoreWarningMsg == true)
                                return true;
                            return true;
                        }
                        else
                        {
                            MessageBox.Show("There is no " + specialdevicename + " connected.", "Error ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        
                    }
                    else
                    {
                        MessageBox.Show("There is no " + specialdevicename + " connected.", "Error ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show("There is no " + specialdevicename + " connected.", "Error ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
            catch
            {
                isThreadRunning = false;
            }
            isThreadRunning = false;
            return rt;
        }
        /// <summary>
        /// Reads the hex text, splits it at '\n' and takes two-character hex pairs from column 12
        /// while j &lt; length - 4. A 20-character line yields pairs at columns 12 and 14, which is
        /// 2 bytes. A final line without '\n' is skipped. The bytes of all lines are joined and
        /// passed to CRC16_ccitt with the given seed. The buffer of length/2 bytes always has room,
        /// since each byte uses two characters.
        /// </summary>
        private static ushort CalculateCRCFromHexFile(String hexfilename, ushort seed)
        {
            string file_data = AccessFile.ReadTextFile(hexfilename);
            int i = 0;
            int j = 0;
            String temp_line_read = "";
            int count_hex = 0;
            byte[] hex_buff_source = new byte[file_data.Length/2];
            while (i < file_data.Length)
            {
                if ((int)file_data[i] == '\n')
                {
                    for (j = 12; j + 2 < temp_line_read.Length - 2; j += 2)
                    {
                        hex_buff_source[count_hex++] = (byte)ConvertUtil.HexStringToInt(temp_line_read.Substring(j, 2));
                    }
                    temp_line_read = "";
                    j = 0;
                    i++;
                }
                else
                {
                    temp_line_read += file_data[i];
                    i++;
                }
            }
            Byte[] hex_buffer = new byte[count_hex];
            Array.Copy(hex_buff_source, hex_buffer, count_hex);
            return NETUtil.CRC16.CRC16_ccitt(hex_buffer, 0, hex_buffer.Length, seed);
        }

        /// <summary>
        /// Returns false only when the combo box text differs from specialname and the debug port
        /// value is not 0. Matching text returns true whatever the port value.
        /// </summary>
        public Boolean IsDeviceNeedUpdateStillConnecting(TinyConfiguaration tinyconfiguaration)
        {
            if (tinyconfiguaration._connectionform.cb_DeviceName.Text.CompareTo(this.specialname) != 0 && tinyconfiguaration._deviceManager.current_cb_debug_port != 0)
                return false;
            return true;
        }
        /// <summary>
        /// HydraEraseSectorZero sets UnknowMode on entry and TinyBooterMode when it stops early.
        /// </summary>
        public enum HydraDeviceMode : byte
        {
            FirmwareMode = 0,
            TinyBooterMode = 1,
            BootloaderMode = 2,
            UnknowMode = 3,
        };
        /// <summary>
        /// After a false return from HydraEraseSectorZero, TinyBooterMode here marks the TinyBooter
        /// exit and UnknowMode marks the other failures.
        /// </summary>
        public HydraDeviceMode hydraCurrentMode = HydraDeviceMode.UnknowMode;
        
        /// <summary>
        /// Lets DumpToOutput call the label's Refresh and Update through Invoke.
        /// </summary>
        private delegate void CallFunctionEmptyParam();
    }
}
