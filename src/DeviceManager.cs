/*
 * Finds devices through one static MFDeploy instance shared by every manager, connects to one of
 * them and exposes its debugging engine. The configuration object passed to the constructor is the
 * link to the UI: its connection form's drop-down chooses USB or serial listing, and failures are
 * reported there or in a message box. GetDeviceName fills _listCurrentDevices, and ConnectToDevice
 * and IsDuplicatePort index into that list, so enumeration must come first and the indices match
 * the names it returned. The class also holds WinForms text box checks and converters that turn
 * dotted or dashed address text into packed integers or byte arrays.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.SPOT.Debugger;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using BrariDex;

namespace BrariDex
{
    public class DeviceManager : IDisposable
    {
        /// <summary>
        /// Byte-sized tags numbered from 0, so Unknow, the last member, has the value 9.
        /// </summary>
        public enum RENVABEX_Device : byte
        {
            USBizi = 0,
            EMX,
            Spider,
            G120,
            SpiderII,
            G400,
            Hydra,
            Cerberus,
            COM,
            Unknow
        }

        public MFDevice _mfdevice = null;
        /// <summary>
        /// Used only by the Engine getter, when it has to start a new engine because the device
        /// offers none.
        /// </summary>
        public PortDefinition _portDefinition = null;
        public Engine _engine = null;
        /// <summary>
        /// Static, so every DeviceManager shares one enumerator and its event, and each constructor
        /// adds another handler to that shared event.
        /// </summary>
        static MFDeploy _mfdeploy = new MFDeploy();
        /// <summary>
        /// Replaced on each GetDeviceName(TransportType) call; a combo box index given to
        /// ConnectToDevice refers to this list as last enumerated.
        /// </summary>
        public IList<MFPortDefinition> _listCurrentDevices;
        public MFPortDefinition _currentTransportType;
        TinyConfiguaration tinyconfiguaration;
        public bool _disposed = false;

        /// <summary>
        /// Written by GetDeviceName, possibly on the UI thread through Invoke: 0 selects USB, any
        /// other value selects serial.
        /// </summary>
        public int current_cb_debug_port = 0;
        public DeviceManager(TinyConfiguaration tinycfg)
        {
            //set update listner
            if (_mfdeploy != null)
                _mfdeploy.OnDeviceListUpdate += new EventHandler<EventArgs>(_mfdeploy_OnDeviceListUpdate);

            tinyconfiguaration = tinycfg;
        }

        void _mfdeploy_OnDeviceListUpdate(object sender, EventArgs e) { }

        ~DeviceManager()
        {
            Dispose();
        }
        public void Dispose()
        {
            // The list update subscription is dropped and the connected device, with the engine
            // it holds, is closed. The finalizer and an explicit call behave the same.
            _disposed = true;
            // A fresh delegate removes the earlier handler because delegates compare equal by
            // target and method. While the handler is attached, the static event keeps this
            // instance reachable.
            _mfdeploy.OnDeviceListUpdate -= new EventHandler<EventArgs>(_mfdeploy_OnDeviceListUpdate);
            if (_mfdevice != null)
            {
                _mfdevice.Dispose();
                _mfdevice = null;
            }
            _engine = null;
            GC.SuppressFinalize(this);
        }
        public Engine Engine
        {
            get
            {
                // A disposed manager never creates an engine. The device's own engine is preferred,
                // and a new engine on _portDefinition is started only when the device has none.
                if (_engine == null && !_disposed)
                {
                    if (_mfdevice != null)
                    {
                        _engine = _mfdevice.GetEngine();
                        if (_engine != null) _mfdevice.SetEngine(_engine);
                    }

                    if (_engine == null)
                    {
                        _engine = new Engine(_portDefinition);
                        _engine.Start();
                    }
                }
                return _engine;
            }

            set
            {
                _engine = value;
            }
        }


        // Since InvokeRequired is in a different thread, the program will read current index at that time rather then the index when function is called (it was delayed).
        // Therefore, we want to read current index, at the time this function is called, and pass this value to another thread (InvokeRequired).
        // This issue happens when a user clicks the selection of cb_debug_port drop down list, and then click on another function at a high rate, for instance, Load Default
        private delegate void GetIndex();
        /// <summary>
        /// Invoked through the GetIndex delegate so the combo box is read on the thread that owns
        /// it.
        /// </summary>
        private void GetCurrent_Cb_Debug_Port()
        {
            current_cb_debug_port = this.tinyconfiguaration._connectionform.cb_debug_port.SelectedIndex;
        }
        /// <summary>
        /// Returns null, not an empty array, when the combo box read or the enumeration throws.
        /// </summary>
        public string[] GetDeviceName()
        {
            try
            {
                if (this.tinyconfiguaration._connectionform.cb_debug_port.InvokeRequired)
                {

                    GetIndex GI = new GetIndex(this.GetCurrent_Cb_Debug_Port);
                    // Control.Invoke blocks until the delegate has run, so current_cb_debug_port
                    // already holds the fresh index on the next line.
                    this.tinyconfiguaration._connectionform.cb_debug_port.Invoke(GI);

                }
                else
                {
                    current_cb_debug_port = this.tinyconfiguaration._connectionform.cb_debug_port.SelectedIndex;
                }

                // Only index 0 means USB. Every other index, including -1 for no selection, lists
                // serial ports.
                if (current_cb_debug_port == 0)
                {
                    return GetDeviceName(TransportType.USB);
                }
                else
                {
                    return GetDeviceName(TransportType.Serial);
                }
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null rather than an empty array when no port is found, and leaves
        /// _listCurrentDevices holding the result either way.
        /// </summary>
        public string[] GetDeviceName(TransportType transport_type)
        {
            string[] s_deviceName = null;

            _listCurrentDevices = _mfdeploy.EnumPorts(new TransportType[] { transport_type });
            if (_listCurrentDevices != null && _listCurrentDevices.Count > 0)
            {
                s_deviceName = new string[_listCurrentDevices.Count];
                for (int i = 0; i < _listCurrentDevices.Count; i++)
                {
                    s_deviceName[i] = _listCurrentDevices[i].Name;
                }

            }
            return s_deviceName;
        }

        public bool ConnectToDevice(int comboboxIndex)
        {
            return ConnectToDevice(comboboxIndex, 1);
        }

        public bool ConnectToDevice(int comboboxIndex, int trycount)
        {
            return ConnectToDevice(comboboxIndex, trycount, true);
        }

        public bool ConnectToDevice(int comboboxIndex, int trycount, bool showMsg)
        {
            // Any earlier connection, and the engine taken from it, is dropped before the new one
            // is tried, so a failed attempt leaves no connection at all.
            if (_mfdevice != null)      // old
            {
                _mfdevice.Dispose();
                _mfdevice = null;
                _engine = null;
            }

            // An index of -1 or an empty list fails before any connect attempt. The message goes
            // to the connection form's output when that form is active, and to a dialog otherwise.
            if (_listCurrentDevices == null || _listCurrentDevices.Count == 0 || comboboxIndex == -1)
            {
                if (showMsg)
                {
                    if (tinyconfiguaration.formActive_flag != TinyConfiguaration.FORM.FORM_CONNECT)
                    {
                        System.Windows.Forms.MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    else
                    {
                        tinyconfiguaration._connectionform.DumpToOutput("Failure - Device is not connected or not responding.", true, System.Drawing.Color.Red);
                    }
                }
                tinyconfiguaration._connectionform.DisconnectAllDevice();
                return false;
            }

            _currentTransportType = _listCurrentDevices[comboboxIndex];
            if (_currentTransportType != null)
            {
                int i = 0;
                // Stops early once Connect returns a device. A thrown exception counts as a failed
                // attempt, and every attempt, successful ones too, is followed by a one-second
                // pause.
                for (; i < trycount && _mfdevice == null; i++)
                {
                    try
                    {
                        _mfdevice = _mfdeploy.Connect(_currentTransportType);
                    }
                    catch { }
                    Thread.Sleep(1000);
                }
                // Once the loop ends, i equals trycount only when every attempt failed or none
                // ran. For example, trycount 0 skips the loop, so i is 0 and the call reports
                // failure.
                if (i == trycount && _mfdevice == null)
                {
                    if (showMsg)
                    {
                        if (tinyconfiguaration.formActive_flag != TinyConfiguaration.FORM.FORM_CONNECT)
                        {
                            System.Windows.Forms.MessageBox.Show("Failure - Device is not connected or not responding.", "FEZ Config", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }
                        else
                        {
                            tinyconfiguaration._connectionform.DumpToOutput("Failure - Device is not connected or not responding.", true, System.Drawing.Color.Red);
                        }
                    }
                    tinyconfiguaration._connectionform.DisconnectAllDevice();
                }
            }
            return _mfdevice == null ? false : true;
        }

        // disconnect and let it run CLR
        public void DisConnectAndRunCLR()
        {
            if (_mfdevice != null)
            {
                _mfdevice.Execute(0);
                _mfdevice.Dispose();
                _mfdevice = null;
            }
        }

        public void ClearTinyBooterFlag()
        {
            if (_mfdevice != null)
            {
                // Takes the engine straight from the device, so the cached _engine and the Engine
                // property are not involved. Without a connected device this does nothing.
                _mfdevice.GetEngine().ExecuteMemory(0);
            }
        }

        /****************************************************************/
        // Check input value for eacth textbox
        //Convert Hex String to Int

        public bool IsZeroNumberInTextBox(String name, System.Windows.Forms.TextBox tb)
        {
            bool isSuccessful = true;

            try
            {
                if (NETUtil.ConvertUtil.StringToInt(tb.Text) == 0)
                {
                    if (System.Windows.Forms.MessageBox.Show(name,
                    "Warning", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Exclamation) != System.Windows.Forms.DialogResult.OK)
                    {
                        isSuccessful = false;
                    }
                    // The box is focused and selected whenever the value is zero, whichever button
                    // was pressed.
                    tb.Focus();
                    tb.SelectAll();
                }
            }
            catch (Exception) { }

            return isSuccessful;
        }

        /// <summary>
        /// Accepts one to nine characters, all ASCII digits 0 to 9. Empty text, a sign, spaces or
        /// ten digits fail, show name as the error text and select the box.
        /// </summary>
        public bool IsValidNumberInTextBox(String name, System.Windows.Forms.TextBox tb)
        {
            bool isSuccessful = true;

            if (tb.Text.Length <= 0 || tb.Text.Length >= 10)
            {
                isSuccessful = false;
            }

            for (int i = 0; i < tb.Text.Length; i++)
            {
                if (tb.Text[i] < '0' || tb.Text[i] > '9')
                {
                    isSuccessful = false;
                    break;
                }
            }

            //"4294967295"
            if (NETUtil.ConvertUtil.FindSubString(tb.Text, "4294967295"))
            {
                isSuccessful = false;
            }

            if (!isSuccessful)
            {
                System.Windows.Forms.MessageBox.Show(name, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                tb.Focus();
                tb.SelectAll();
            }
            return isSuccessful;
        }

        /// <summary>
        /// Accepts any form IPAddress.TryParse accepts, IPv6 included. On failure, ip is left null
        /// and the box is selected for correction.
        /// </summary>
        public bool CheckDecimalToIp(String name, System.Windows.Forms.TextBox tb, out System.Net.IPAddress ip)
        {
            ip = null;
            if (!System.Net.IPAddress.TryParse(tb.Text, out ip))
            {
                System.Windows.Forms.MessageBox.Show(name, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                tb.Focus();
                tb.SelectAll();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Parses a dotted address with exactly four fields, or returns UInt32.MaxValue.
        /// </summary>
        public UInt32 Convert4BytesAddressStringToInt(String address)
        {
            return Convert4BytesAddressStringToInt(address, false);
        }
        public UInt64 Convert6BytesMacAddressStringToInt(String address)
        {
            UInt64 iNumber = 0;
            string s_number = "";
            int iStart = 0, iBit = 0;
            int dot_count = 0;

            for (int i = iStart; i < address.Length; i++)
            {
                if (address[i] == '-' || i == address.Length - 1)
                {
                    if (i == address.Length - 1)
                    {
                        s_number = address.Substring(iStart, i - iStart + 1);
                    }
                    else
                    {
                        s_number = address.Substring(iStart, i - iStart);
                    }
                    // The first field lands in the lowest byte and each later field is shifted
                    // eight bits higher. The result is UInt64.MaxValue unless exactly six fields
                    // are found.
                    iNumber |= (UInt64)NETUtil.ConvertUtil.HexStringToInt(s_number) << iBit;
                    iBit += 8;
                    iStart = i + 1;
                    dot_count++;
                }
            }

            return dot_count == 6 ? iNumber : UInt64.MaxValue;
        }

        public UInt32 Convert4BytesAddressStringToInt(String address, Boolean ismac)
        {
            UInt32 iNumber = 0;
            string s_number = "";
            int iStart = 0, iBit = 0;
            int dot_count = 0;

            for (int i = iStart; i < address.Length; i++)
            {
                if (address[i] == '.' || i == address.Length - 1)
                {
                    if (i == address.Length - 1)
                    {
                        s_number = address.Substring(iStart, i - iStart + 1);
                    }
                    else
                    {
                        s_number = address.Substring(iStart, i - iStart);
                    }
                    // The first field lands in the lowest byte. Fields valued 192, 168, 1 and 10
                    // give 0x0A01A8C0.
                    iNumber |= (UInt32)(NETUtil.ConvertUtil.StringToInt(s_number) << iBit);
                    iBit += 8;
                    iStart = i + 1;
                    dot_count++;
                }
            }

            // With ismac set, six fields are expected instead of four; any other count returns
            // UInt32.MaxValue, as does empty text.
            if (ismac)
            {
                return dot_count == 6 ? iNumber : UInt32.MaxValue;
            }
            return dot_count == 4 ? iNumber : UInt32.MaxValue;
        }
        public Byte[] ConverMacAddressToArrayString(String address)
        {
            int iStart = 0, iEnd = 0;
            byte[] mac = new byte[6];
            int i_index = 0;

            iStart = iEnd;

            for (; iStart < address.Length; iStart++)
            {

                if (address[iStart] == '-' || iStart == address.Length - 1)
                {
                    string buffer;
                    if (address[iStart] == '-')
                    {
                        buffer = address.Substring(iEnd, iStart - iEnd);
                        // The cast keeps only the low eight bits of each field's value, so a field
                        // worth 0x1FF is stored as 0xFF. Fields past the sixth are counted but not
                        // stored.
                        if (i_index < 6) mac[i_index] = (byte)NETUtil.ConvertUtil.HexStringToInt(buffer);
                        i_index++;
                    }
                    else if (iStart == address.Length - 1)
                    {
                        buffer = address.Substring(iEnd, iStart - iEnd + 1);
                        if (i_index < 6) mac[i_index] = (byte)NETUtil.ConvertUtil.HexStringToInt(buffer);
                        i_index++;
                    }

                    iEnd = iStart + 1;
                }
            }

            // For example, "00-1A-2B-3C-4D-5E" gives the bytes 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E.
            // Fewer or more than six fields return null.
            return i_index == 6 ? mac : null;
        }

        /// <summary>
        /// Works on the manager held by the configuration object, which need not be this instance,
        /// and does nothing unless that manager holds a device.
        /// </summary>
        public void LoadUSBName_HackConnectTinyBooter(bool isSave)
        {
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                if (tinyconfiguaration.s_DeviceName != null)
                {
                    if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex] != null)
                    {
                        // The pause length depends on the selected device name: 6000 ms when it
                        // contains the searched text, 4000 ms otherwise. No pause is made when the
                        // name list or entry is null.
                        if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex], "G120"))
                        {
                            Thread.Sleep(6000);
                        }
                        else
                        {
                            Thread.Sleep(4000);
                        }
                    }
                }
                MFUsbConfiguration mfUSB = new MFUsbConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                if (mfUSB != null)
                {
                    // The USB settings are always read back from the device. They are written only
                    // when isSave is true.
                    mfUSB.Load();

                    if (isSave)
                    {
                        if (tinyconfiguaration.s_DeviceName != null)
                        {
                            int i = 0;
                            // Finds the first underscore in the selected device name. Everything
                            // after it becomes the USB name, so "Board_Alpha" sets "Alpha". A name
                            // with no underscore keeps the loaded USB name.
                            for (; i < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length; i++)
                            {
                                if (tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex][i] == '_')
                                {
                                    break;
                                }
                            }

                            if (i < tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length)
                            {
                                mfUSB.Name = tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Substring(i + 1, tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex].Length - (i + 1));
                            }
                        }

                        mfUSB.Save();
                        // Short pause after writing the USB settings before the caller goes on.
                        Thread.Sleep(500);
                    }
                }
            }
        }

        /*************************************************************/
        public bool IsDuplicatePort(int id, bool ShowMsg)
        {
            if (_listCurrentDevices == null) return false;
            if (_listCurrentDevices.Count <= 1) return false;

            for (int i = 0; i < _listCurrentDevices.Count; i++)
            {
                if (i != id && id > i)
                {
                    // A match shows both devices' names and their shared port text when ShowMsg is
                    // set, and returns true at the first match found.
                    if (_listCurrentDevices[i].Port.CompareTo(_listCurrentDevices[id].Port) == 0)
                    {
                        if (ShowMsg)
                        {
                            System.Windows.Forms.MessageBox.Show("There are two or more devices connected with the same friendly name (the part after the underscore): " + _listCurrentDevices[i].Port +
                                                                 "\n\n - " + _listCurrentDevices[i].Name +
                                                                 "\n - " + _listCurrentDevices[id].Name +
                                                                 "\n\nSome functions, such as updating configuration or firmware, may work incorrectly if two devices have the same friendly. Disconnect all but one of the devices with the same friendly name, then try again.",
                                                                 "FEZ Config", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        }

                        return true;
                    }
                }
            }

            return false;
        }
    }
}
