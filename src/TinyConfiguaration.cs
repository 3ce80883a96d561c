/*
 * Builds the shared device manager and then every page, each of which gets this window so it can
 * reach the others and the shared board state. All pages are opened as MDI children, and the menu
 * labels bring one forward after recording which entry was picked in formActive_flag. The updater
 * entries give their first page a new Updater before it is activated. Device-change messages
 * refresh the connection list and the network page, unless a page has cleared active_usb_event
 * while it talks to a board.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using BrariDex.Updater.Cerb;
using BrariDex.Updater.EMX;
using BrariDex.Updater.G120;
using BrariDex.Updater.Hydra;
using BrariDex.Updater.Other;
using BrariDex.Updater.Spider;
using BrariDex.Updater.SpiderII;
using BrariDex.Updater.USBizi;

namespace BrariDex
{
    /// <summary>
    /// Main window. The menu on the left switches between the pages, which are MDI children
    /// placed at (180, 0) beside it. Every page is created once, here, and keeps its state.
    /// </summary>
    public class TinyConfiguaration : System.Windows.Forms.Form
    {
        /// <summary>
        /// Which menu entry was chosen last. The G400 and Other entries both open _other_step2, so
        /// only this flag tells that page which of the two it serves.
        /// </summary>
        public enum FORM
        {
            FORM_CONNECT,
            FORM_NETWORK,
            FORM_WIRELESS,
            FORM_EMX,
            FORM_G120,
            FORM_SPIDER,
            FORM_SPIDERII,
            FORM_G400,
            FORM_HYDRA,
            FORM_CERB,
            FORM_USBIZI,
            FORM_OTHER
        }

        /// <summary>
        /// Windows message sent when devices are added or removed, for example when a USB board is
        /// plugged in.
        /// </summary>
        private const int WM_DEVICECHANGE = 0x0219;

        public FORM formActive_flag = FORM.FORM_CONNECT;
        /// <summary>
        /// Shared by every page; the selected board, the open device and the Engine all live here.
        /// </summary>
        public DeviceManager _deviceManager;
        /// <summary>
        /// The names the connection page lists, and the index of the selected one (-1 with none).
        /// </summary>
        public string[] s_DeviceName = null;
        public int _currentDeviceIndex = -1;
        /// <summary>
        /// Cleared while a page talks to a board, so a USB device change does not refresh the list
        /// under it.
        /// </summary>
        public bool active_usb_event = true;

        /// <summary>
        /// Public, so pages can reach one another through this window, for example to pass an
        /// updater to a later step.
        /// </summary>
        public ConnectionForm _connectionform;
        public NetworkForm _networkform;
        public WirelessConfigurationForm _wirelessform;
        public LcdConfigurationForm _lcdform;
        public EMXForm_Step1 _emxupdater_step1;
        public G120Form_Step1 _g120updater_step1;
        public SpiderForm_Step1 _spiderupdater_step1;
        public SpiderForm_Step2 _spiderupdater_step2;
        public SpiderIIForm_Step1 _spiderIIupdater_step1;
        public SpiderIIForm_Step2 _spiderIIupdater_step2;
        public Other_Step2 _other_step2;
        public Other_Step3 _other_step3;
        public Other_StepDone _other_stepdone;
        public Other_StepFailed _other_stepfailed;
        public HydraForm_Step2 _hydraupdater_step2;
        public HydraForm_Step3 _hydraupdater_step3;
        public HydraForm_StepDone _hydraupdater_stepdone;
        public HydraForm_StepFailed _hydraupdater_stepfailed;
        public CerbForm_Step3 _cerbupdater_step3;
        public CerbForm_StepDone _cerbupdater_stepdone;
        public CerbForm_StepFailed _cerbupdater_stepfailed;
        public USBiziForm_Step1 _USBiziupdater_step1;
        public USBiziForm_Step2 _USBiziupdater_step2;

        private ALFATCommand.GroupBoxBoder groupbox_menu;
        /// <summary>
        /// The pages moved together by OnLoad, in the order they are shown.
        /// </summary>
        private Form[] pages;

        public TinyConfiguaration()
        {
            // Created before the controls and pages, so it already exists when each page is built
            // with this window.
            _deviceManager = new DeviceManager(this);
            InitializeComponent();

            _connectionform = new ConnectionForm(this);
            _networkform = new NetworkForm(this);
            _wirelessform = new WirelessConfigurationForm(this);
            _lcdform = new LcdConfigurationForm(this);
            _emxupdater_step1 = new EMXForm_Step1(this);
            _g120updater_step1 = new G120Form_Step1(this);
            _spiderupdater_step1 = new SpiderForm_Step1(this);
            _spiderupdater_step2 = new SpiderForm_Step2(this);
            _spiderIIupdater_step1 = new SpiderIIForm_Step1(this);
            _spiderIIupdater_step2 = new SpiderIIForm_Step2(this);
            _other_step2 = new Other_Step2(this);
            _other_step3 = new Other_Step3(this);
            _other_stepdone = new Other_StepDone(this);
            _other_stepfailed = new Other_StepFailed(this);
            _hydraupdater_step2 = new HydraForm_Step2(this);
            _hydraupdater_step3 = new HydraForm_Step3(this);
            _hydraupdater_stepdone = new HydraForm_StepDone(this);
            _hydraupdater_stepfailed = new HydraForm_StepFailed(this);
            _cerbupdater_step3 = new CerbForm_Step3(this);
            _cerbupdater_stepdone = new CerbForm_StepDone(this);
            _cerbupdater_stepfailed = new CerbForm_StepFailed(this);
            _USBiziupdater_step1 = new USBiziForm_Step1(this);
            _USBiziupdater_step2 = new USBiziForm_Step2(this);

            // The connection page is shown last, so it ends up as the front MDI child when the
            // window opens. _lcdform is not in this list, so it never becomes a page of this
            // window.
            pages = new Form[] { _networkform, _wirelessform, _emxupdater_step1, _g120updater_step1, _spiderupdater_step1, _spiderupdater_step2,
                             _spiderIIupdater_step1, _spiderIIupdater_step2, _other_step2, _other_step3, _other_stepdone, _other_stepfailed,
                             _hydraupdater_step2, _hydraupdater_step3, _hydraupdater_stepdone, _hydraupdater_stepfailed,
                             _cerbupdater_step3, _cerbupdater_stepdone, _cerbupdater_stepfailed, _USBiziupdater_step1, _USBiziupdater_step2,
                             _connectionform };
            foreach (Form page in pages)
            {
                // MdiParent is set before Show, so each page opens inside this window's client
                // area and not as a separate window.
                page.MdiParent = this;
                page.Show();
            }
        }

        /// <summary>
        /// Places the pages right of the menu, at (180, 0), once the window has scaled to its font.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (Form page in pages)
            {
                // At the design scale the menu spans 4 to 176, so pages land at 180. A larger font
                // widens the menu and moves the pages with it.
                page.Location = new Point(groupbox_menu.Right + 4, 0);
            }
        }

        /// <summary>
        /// Menu rows are 28 pixels apart. The larger 40-pixel step between Wireless (76) and EMX
        /// (116) separates the configuration entries from the updaters.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupbox_menu = new ALFATCommand.GroupBoxBoder();
            this.SuspendLayout();
            // 
            // groupbox_menu
            // 
            this.groupbox_menu.BorderColor = Color.SteelBlue;
            this.groupbox_menu.TextColor = Color.Black;
            this.groupbox_menu.Location = new Point(4, 0);
            this.groupbox_menu.Name = "groupbox_menu";
            this.groupbox_menu.Size = new Size(172, 372);
            this.groupbox_menu.Text = "Menu";
            AddMenu("Connection", 20, MenuConnection_Click);
            AddMenu("Network Configuration", 48, MenuNetwork_Click);
            AddMenu("Wireless Configuration", 76, MenuWireless_Click);
            AddMenu("EMX Updater", 116, MenuEMX_Click);
            AddMenu("G120 Updater", 144, MenuG120_Click);
            AddMenu("Spider Updater", 172, MenuSpider_Click);
            AddMenu("Spider II Updater", 200, MenuSpiderII_Click);
            AddMenu("G400 Updater", 228, MenuG400_Click);
            AddMenu("Hydra Updater", 256, MenuHydra_Click);
            AddMenu("Cerb Family Updater", 284, MenuCerb_Click);
            AddMenu("USBizi Updater", 312, MenuUSBizi_Click);
            AddMenu("Other Updater", 340, MenuOther_Click);
            // 
            // TinyConfiguaration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(808, 380);
            this.Controls.Add(this.groupbox_menu);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.Name = "TinyConfiguaration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "FEZ Config";
            this.ResumeLayout(false);
            // The menu sits over the MDI client area, left of the pages.
            this.groupbox_menu.BringToFront();
        }

        /// <summary>
        /// Menu entries are labels: they take no focus, so the page they bring forward gets its
        /// Activated event.
        /// </summary>
        private void AddMenu(string text, int top, EventHandler click)
        {
            Flex.TransparentLabel item = new Flex.TransparentLabel();
            item.Location = new Point(8, top);
            item.Size = new Size(156, 24);
            item.Text = text;
            item.TextAlign = ContentAlignment.MiddleLeft;
            // The handler passed in is attached directly, so a click runs one of the Menu*_Click
            // methods below.
            item.Click += click;
            groupbox_menu.Controls.Add(item);
        }

        private void ShowPage(Form page, FORM flag)
        {
            // The flag is set before activation, so the page's Activated handler already sees the
            // new entry.
            formActive_flag = flag;
            // A page already in front gets no Activated event, so another one comes forward first
            // and the page reads the updater its menu entry has just set.
            if (ActiveMdiChild == page) _connectionform.Activate();
            page.Activate();
        }

        private void MenuConnection_Click(object sender, EventArgs e)
        {
            ShowPage(_connectionform, FORM.FORM_CONNECT);
        }

        private void MenuNetwork_Click(object sender, EventArgs e)
        {
            ShowPage(_networkform, FORM.FORM_NETWORK);
        }

        private void MenuWireless_Click(object sender, EventArgs e)
        {
            ShowPage(_wirelessform, FORM.FORM_WIRELESS);
        }

        private void MenuEMX_Click(object sender, EventArgs e)
        {
            ShowPage(_emxupdater_step1, FORM.FORM_EMX);
        }

        private void MenuG120_Click(object sender, EventArgs e)
        {
            ShowPage(_g120updater_step1, FORM.FORM_G120);
        }

        private void MenuSpider_Click(object sender, EventArgs e)
        {
            ShowPage(_spiderupdater_step1, FORM.FORM_SPIDER);
        }

        private void MenuSpiderII_Click(object sender, EventArgs e)
        {
            ShowPage(_spiderIIupdater_step1, FORM.FORM_SPIDERII);
        }

        private void MenuG400_Click(object sender, EventArgs e)
        {
            // Each click builds a new Updater, so nothing from an earlier run carries over. Its
            // SDK path is set before the page reads it on activation.
            Updater.Updater updater = new Updater.Updater(DeviceManager.RENVABEX_Device.G400);
            updater.Init_RENVABEX_SDK_Path();
            _other_step2.other_updater = updater;
            ShowPage(_other_step2, FORM.FORM_G400);
        }

        private void MenuHydra_Click(object sender, EventArgs e)
        {
            Updater.Updater updater = new Updater.Updater(DeviceManager.RENVABEX_Device.Hydra);
            updater.Init_RENVABEX_SDK_Path();
            _hydraupdater_step2.hydra_updater = updater;
            ShowPage(_hydraupdater_step2, FORM.FORM_HYDRA);
        }

        private void MenuCerb_Click(object sender, EventArgs e)
        {
            Updater.Updater updater = new Updater.Updater(DeviceManager.RENVABEX_Device.Cerberus);
            updater.Init_RENVABEX_SDK_Path();
            _cerbupdater_step3.cerb_updater = updater;
            ShowPage(_cerbupdater_step3, FORM.FORM_CERB);
        }

        private void MenuUSBizi_Click(object sender, EventArgs e)
        {
            // Unlike the G400, Hydra and Cerb entries, this one does not call the SDK path setup
            // here.
            _USBiziupdater_step1.USBizi_updater = new Updater.Updater(DeviceManager.RENVABEX_Device.USBizi);
            ShowPage(_USBiziupdater_step1, FORM.FORM_USBIZI);
        }

        /// <summary>
        /// Updates the selected board, whatever its kind, under its listed name.
        /// </summary>
        private void MenuOther_Click(object sender, EventArgs e)
        {
            // With no list, or with -1 selected, the updater gets "" as its name.
            string name = (s_DeviceName != null && _currentDeviceIndex >= 0) ? s_DeviceName[_currentDeviceIndex] : "";
            _other_step2.other_updater = new Updater.Updater(DeviceManager.RENVABEX_Device.Unknow, name);
            ShowPage(_other_step2, FORM.FORM_OTHER);
        }

        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so normal message processing is unchanged and the
            // refresh is an addition.
            base.WndProc(ref m);
            // Messages can arrive while the constructor is still building pages; the null check
            // skips them until the connection page exists.
            if (m.Msg == WM_DEVICECHANGE && active_usb_event && _connectionform != null)
            {
                _connectionform.RefreshDeviceNameInList(false);
                _networkform.RefreshNetworkConfigForm();
            }
        }

        /// <summary>
        /// Whether any board is listed on USB, whatever port kind the connection page shows; the
        /// list that page's indices refer to is kept.
        /// </summary>
        public bool IsAnyMFDeviceConnected()
        {
            IList<MFPortDefinition> listed = _deviceManager._listCurrentDevices;
            // GetDeviceName replaces _listCurrentDevices with the USB list as a side effect, so
            // the previous list is saved first. Without that, _currentDeviceIndex could point into
            // the wrong list.
            bool any = _deviceManager.GetDeviceName(TransportType.USB) != null;
            _deviceManager._listCurrentDevices = listed;
            return any;
        }

        /// <summary>
        /// Opens the url with the system's handler for it.
        /// </summary>
        public static void OpenWebsite(string url)
        {
            // Any failure to start the handler ends in the message box below instead of an
            // exception to the caller.
            try
            {
                // Mono's shell execute finds no handler for a URL; on Linux xdg-open is the
                // system's handler.
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                    System.Diagnostics.Process.Start("xdg-open", url);
                else
                    System.Diagnostics.Process.Start(url);
            }
            catch (Exception)
            {
                MessageBox.Show("Can not open " + url, "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
