/*
 * Windows Forms window for managing smartphone-backed readers: it lists readers, keeps one open,
 * runs two pairing flows, toggles discovery, ejects the card and installs or removes drivers,
 * writing every step to a log box. Load calls updateDeviceList, which fills the combo box and sets
 * its selection, and the resulting SelectedIndexChanged calls connect to close the old reader and
 * open the new one. Handlers share currentDev, devices and pairingStarted, all read and written on
 * the UI thread except inside the ECDH task. The timer calls updateState to repaint the state
 * label from the open reader. The ECDH flow runs on a Task and sends log writes back through
 * Invoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using selmelia;

namespace DriverControl
{
    /// <summary>
    /// Holds at most one open reader in currentDev. stateTmr refreshes the state label every 1000
    /// ms on the UI thread.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Null until connect assigns it, and set back to null by removeBtn_Click. The discovery
        /// and ECDH handlers check for null, while the other handlers let a null reader throw and
        /// log the error.
        /// </summary>
        private SmartphoneReader currentDev;
        /// <summary>
        /// Snapshot from the last successful getReadersList call, in the same order as the combo
        /// box items. removeBtn_Click uses a reader's position in it to choose a driver.
        /// </summary>
        private SmartphoneReader[] devices;

        private const string CLSID_FIREWALL_MANAGER = "{304CE942-6E39-40D8-943A-B913C40C9CD4}";
        /// <summary>
        /// True between a successful startPairing and the next stop or resetForm. It picks the
        /// branch in pairingBtn_Click and tells removeBtn_Click to stop a running pairing first.
        /// </summary>
        private Boolean pairingStarted;

        private Task pairingTask;

        /// <summary>
        /// Owns the timer, so Dispose releases it through this container.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox1;
        private TextBox logText;
        private Button clearBtn;
        private Button ejectBtn;
        private GroupBox groupBox3;
        private Button removeBtn;
        private Button addBtn;
        private ComboBox devList;
        private GroupBox groupBox2;
        private Timer stateTmr;
        private Label stateLbl;
        private TabControl pairingTabs;
        private TabPage JPAKETab;
        private Label pairingSeedLbl;
        private Button pairingBtn;
        private Gma.QrCodeNet.Encoding.Windows.Controls.QrCodeImgControl pairingSeedQrCode;
        private TabPage ECDHTab;
        private GroupBox groupBox5;
        private Button ecdhStop;
        private Button ecdhStart;
        private Label label2;
        private NumericUpDown ecdhTimeout;
        private GroupBox groupBox4;
        private Button discDisable;
        private Button discEnable;
        private Label label1;
        private NumericUpDown discTimeout;
        private Label deviceName;

        public MainForm()
        {
            // Handlers and the timer are wired inside InitializeComponent. Timer ticks and Load
            // only arrive once the message loop runs.
            InitializeComponent();
        }

        /// <summary>
        /// Touches the log TextBox, so it must run on the UI thread. The pairing task reaches it
        /// through Invoke.
        /// </summary>
        private void writeMessage(String msg)
        {
            logText.AppendText(msg + "\n");
        }

        /// <summary>
        /// Returns only the JPAKE controls and flag to idle. It does not call stopPairing, so
        /// callers that need the reader stopped must call it themselves, as pairingBtn_Click does.
        /// </summary>
        private void resetForm()
        {
            pairingBtn.Text = "&Start pairing";
            pairingSeedLbl.Text = "";
            pairingSeedQrCode.Text = "";
            pairingStarted = false;
        }

        private void connect(SmartphoneReader dev)
        {
            // Both buttons stay disabled unless Open and the first haveCard call succeed.
            pairingBtn.Enabled = false;
            resetForm();
            try
            {
                // The previous reader is closed before switching, so only one reader handle stays
                // open.
                if (currentDev != null)
                {
                    currentDev.Close();
                }
                // currentDev is reassigned before Open. After a failed Open, the timer keeps
                // polling the new reader and usually shows UNKNOWN.
                currentDev = dev;

                currentDev.Open();
                writeMessage(String.Format("Connected to device. Card state: {0}", currentDev.haveCard() ? "PRESENT" : "ABSENT"));
                pairingBtn.Enabled = true;
                // Refreshes the label at once so it shows the new reader without waiting up to a
                // second for the next tick.
                updateState();
                removeBtn.Enabled = true;
            }
            catch (Exception e)
            {
                writeMessage("Error: " + e.Message);
            }
        }

        private void updateDeviceList()
        {
            writeMessage("Updating device list...");
            try
            {
                // Re-enabled only by a successful connect. With an empty list it stays disabled
                // and the combo box stays disabled too.
                removeBtn.Enabled = false;
                // Items are cleared only after this call returns, so a failure here leaves the
                // combo box and devices holding the previous list.
                devices = SmartphoneReader.getReadersList();
                devList.Items.Clear();
                devList.Enabled = false;
                if (devices.Length != 0)
                {
                    foreach (SmartphoneReader d in devices)
                    {
                        writeMessage("Found device: " + d.devName);
                        devList.Items.Add(d);
                    }

                    // Setting SelectedIndex raises SelectedIndexChanged, which connects to the
                    // first reader.
                    devList.SelectedIndex = 0; // This should do connection as well ...

                    devList.Enabled = true;
                    writeMessage("Devce list updated");
                }
                else
                {
                    writeMessage("No devices found, stopping!");
                }
            }
            catch (Exception e)
            {
                writeMessage("Error: " + e.Message);
            }
        }

        /// <summary>
        /// Runs once before the form is first shown and performs the first device scan.
        /// </summary>
        private void MainForm_Load(Object sender, EventArgs e)
        {
            writeMessage("Starting...");
            updateDeviceList();
        }

        /// <summary>
        /// Toggles JPAKE pairing on pairingStarted. If startPairing throws, the flag stays false
        /// and the next click tries to start again. If stopPairing throws, resetForm is skipped and
        /// the button keeps reading "Stop pairing".
        /// </summary>
        private void pairingBtn_Click(Object sender, EventArgs e)
        {
            try
            {
                if (!pairingStarted)
                {
                    writeMessage("Starting pairing");
                    // The same seed string feeds both the text label and the QR control.
                    String seed = currentDev.startPairing();
                    pairingSeedLbl.Text = seed;
                    pairingSeedQrCode.Text = seed;
                    pairingBtn.Text = "&Stop pairing";
                    pairingStarted = true;
                }
                else
                {
                    writeMessage("Stopping pairing");
                    currentDev.stopPairing();
                    resetForm();
                }
            }
            catch (Exception ex)
            {
                writeMessage("Error: " + ex.Message);
            }
        }

        private void ejectBtn_Click(Object sender, EventArgs e)
        {
            try
            {
                writeMessage("Ejecting card");
                // With no connected reader this throws NullReferenceException, which is caught and
                // logged like any device error.
                currentDev.eject();
            }
            catch (Exception ex)
            {
                writeMessage("Error: " + ex.Message);
            }
        }

        private void addBtn_Click(Object sender, EventArgs e)
        {
            try
            {
                writeMessage("Installing new device...");
                // Rules are added before installDevice runs. If either call throws, the result is
                // not logged and the list is not refreshed.
                SmartphoneDriver.addRules();
                UInt32 result = SmartphoneDriver.installDevice();
                // The result is logged in hexadecimal, e.g. 0 becomes "0" and 255 becomes "FF".
                writeMessage("Device installation result: " + result.ToString("X"));

                // The refresh reconnects to the first listed reader, which need not be the device
                // just installed.
                updateDeviceList(); // Show new device ...
            }
            catch (Exception ex)
            {
                writeMessage("Error: " + ex.Message);
            }
        }

        private void clearBtn_Click(Object sender, EventArgs e)
        {
            logText.Clear();
        }

        /// <summary>
        /// Every selection change, including the one set in code by updateDeviceList, closes the
        /// current reader and opens the chosen one. Picking the already selected item raises no
        /// event, so it does not reconnect.
        /// </summary>
        private void devList_SelectedIndexChanged(Object sender, EventArgs e)
        {
            connect((SmartphoneReader)devList.SelectedItem);
        }

        /// <summary>
        /// Maps the reader to one of five labels: PRESENT, PAIRING, DISCOVER, ABSENT or UNKNOWN.
        /// With no current reader it returns early, so the label keeps its last value, for example
        /// after a device is removed.
        /// </summary>
        private void updateState()
        {
            if (currentDev != null)
            {
                try
                {
                    // Card presence is tested first, so PRESENT wins over any pairing or discovery
                    // in progress.
                    if (currentDev.haveCard())
                    {
                        stateLbl.BackColor = Color.DarkGreen;
                        stateLbl.Text = "PRESENT";

                        // The name is read once per card arrival. The absent branch clears it, so
                        // the next arrival fetches pairingName again.
                        if (deviceName.Text == "")
                        {
                            deviceName.Text = currentDev.pairingName;
                        }
                    }
                    else
                    {
                        deviceName.Text = "";
                        // Pairing is tested before discovery, so PAIRING wins when both are
                        // active.
                        if (currentDev.pairingInProgress())
                        {
                            stateLbl.BackColor = Color.LightBlue;
                            stateLbl.Text = "PAIRING";
                        }
                        else if (currentDev.doingDiscovery())
                        {
                            stateLbl.BackColor = Color.LightGreen;
                            stateLbl.Text = "DISCOVER";
                        }
                        else
                        {
                            stateLbl.BackColor = Color.DarkRed;
                            stateLbl.Text = "ABSENT";
                        }
                    }
                }
                catch (Exception)
                {
                    // Errors are not logged here because this runs every second and would flood
                    // the log.
                    stateLbl.BackColor = Color.Khaki;
                    stateLbl.Text = "UNKNOWN";
                }
            }
        }

        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, so updateState can set label
        /// properties directly.
        /// </summary>
        private void stateTmr_Tick(Object sender, EventArgs e)
        {
            updateState();
        }

        /// <summary>
        /// Stops a running JPAKE pairing through the button's own click path, so resetForm also
        /// runs. It then removes the driver matched to the current reader and rebuilds the list.
        /// </summary>
        private void removeBtn_Click(Object sender, EventArgs e)
        {
            try
            {
                writeMessage("Removing a device");
                if (pairingStarted)
                {
                    pairingBtn.PerformClick(); // if pairing was started ...
                }
                // Example: devices is [A, B] and currentDev is B, so the index is 1 and
                // drivers[1].removeDevice() runs. If drivers has only one entry, no driver is
                // removed.
                SmartphoneDriver[] drivers = SmartphoneDriver.getDriversList();
                // The position of currentDev in devices picks the driver. This relies on
                // getDriversList and getReadersList returning entries in the same order. If the
                // reader is not found, or the index is past the end of drivers, nothing is
                // removed, but the list is still refreshed.
                Int32 devonlistitem = -1;
                // currentDev is compared with ==, so it only matches when it came from this same
                // devices array.
                for (int i = 0; i < devices.Length; ++i)
                {
                    if (currentDev == devices[i])
                    {
                        devonlistitem = i;
                        break;
                    }
                }
                if (devonlistitem >= 0 && devonlistitem < drivers.Length)
                {
                    drivers[devonlistitem].removeDevice();
                }
                // Cleared so the reconnect triggered by the refresh does not call Close on the
                // removed reader.
                currentDev = null;
                updateDeviceList();
            }
            catch (Exception ex)
            {
                writeMessage("Error: " + ex.Message);
            }
        }

        /// <summary>
        /// Without a reader the click does nothing and logs nothing.
        /// </summary>
        private void discEnable_Click(Object sender, EventArgs e)
        {
            if (currentDev != null)
            {
                try
                {
                    this.writeMessage("Enabling discovery");
                    // The control ranges from 0 to 87600 seconds with a default of 60, so the cast
                    // to Int32 cannot overflow.
                    this.currentDev.enableDiscovery((Int32)this.discTimeout.Value);
                }
                catch (Exception ex)
                {
                    writeMessage("Error: " + ex.Message);
                }
            }
        }

        private void discDisable_Click(Object sender, EventArgs e)
        {
            if (currentDev != null)
            {
                try
                {
                    writeMessage("Disabling discovery");
                    currentDev.disableDiscovery();
                }
                catch (Exception ex)
                {
                    writeMessage("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The handler returns right after starting the task, so the UI stays responsive while
        /// doDHPairing blocks. Only errors raised while creating or starting the task reach the
        /// outer catch.
        /// </summary>
        private void ecdhStart_Click(Object sender, EventArgs e)
        {
            if (currentDev != null)
            {
                try
                {
                    // Runs on a Task because doDHPairing blocks until pairing completes or the
                    // timeout passes. Log writes are marshalled with Invoke.
                    Action<Object> act = (obj) =>
                    {
                        try
                        {
                            // The reader is captured once, so approve or stop goes to the reader
                            // that produced the code even if the selection changes meanwhile.
                            var dev = currentDev;
                            String label = null;
                            Invoke(new MethodInvoker(() =>
                                writeMessage("Starting ECDH pairing.")
                                ));
                            // doDHPairing fills label through the ref argument. The label and the
                            // returned code are both shown in the confirmation prompt.
                            UInt32 code = dev.doDHPairing((Int32)ecdhTimeout.Value, ref label);
                            // The prompt is shown from the task's thread, so it blocks only this
                            // task. The form and the state timer keep running while the prompt
                            // waits for an answer.
                            if (MessageBox.Show(String.Format("Please confirm that device {0} is dispalaying code: {1}", label, code),
                                                "ECDH pairing confirmation",
                                                MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                Invoke(new MethodInvoker(() =>
                                    writeMessage("User approved the code")
                                    ));
                                // The code is approved only after the user confirms that the phone
                                // shows the same value.
                                dev.approveDHCode(code);
                            }
                            else
                            {
                                // Declining cancels pairing on the reader so it does not wait out
                                // the timeout.
                                dev.stopPairing();
                                Invoke(new MethodInvoker(() =>
                                    writeMessage("User have not confirmed the code")
                                    ));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions are caught inside the task and logged, so the task itself
                            // never faults.
                            Invoke(new MethodInvoker(() =>
                                writeMessage("Error: " + ex.Message)
                                ));
                        }
                    };
                    // The string is passed as the task's state object, and the lambda ignores it.
                    // Each start overwrites pairingTask, and an earlier task keeps running on its
                    // own.
                    pairingTask = new Task(act, "doDHPairing");
                    pairingTask.Start();
                }
                catch (Exception ex)
                {
                    writeMessage("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Calls stopPairing on the reader directly and leaves the JPAKE controls and
        /// pairingStarted as they are.
        /// </summary>
        private void ecdhStop_Click(Object sender, EventArgs e)
        {
            if (currentDev != null)
            {
                try
                {
                    writeMessage("Stopping pairing");
                    currentDev.stopPairing();
                }
                catch (Exception ex)
                {
                    writeMessage("Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Disposing components disposes the timer and stops its ticks. currentDev is not closed
        /// here.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree, loads the QR placeholder image and the icon from the form's
        /// resources, and attaches every event handler. Renaming a handler means updating its +=
        /// line here. The Suspend, BeginInit, EndInit and Resume calls hold off layout until all
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.clearBtn = new System.Windows.Forms.Button();
            this.logText = new System.Windows.Forms.TextBox();
            this.ejectBtn = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pairingTabs = new System.Windows.Forms.TabControl();
            this.JPAKETab = new System.Windows.Forms.TabPage();
            this.pairingSeedLbl = new System.Windows.Forms.Label();
            this.pairingBtn = new System.Windows.Forms.Button();
            this.pairingSeedQrCode = new Gma.QrCodeNet.Encoding.Windows.Controls.QrCodeImgControl();
            this.ECDHTab = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.ecdhStop = new System.Windows.Forms.Button();
            this.ecdhStart = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.ecdhTimeout = new System.Windows.Forms.NumericUpDown();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.discDisable = new System.Windows.Forms.Button();
            this.discEnable = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.discTimeout = new System.Windows.Forms.NumericUpDown();
            this.stateLbl = new System.Windows.Forms.Label();
            this.removeBtn = new System.Windows.Forms.Button();
            this.addBtn = new System.Windows.Forms.Button();
            this.devList = new System.Windows.Forms.ComboBox();
            this.stateTmr = new System.Windows.Forms.Timer(this.components);
            this.deviceName = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pairingTabs.SuspendLayout();
            this.JPAKETab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pairingSeedQrCode)).BeginInit();
            this.ECDHTab.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ecdhTimeout)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.clearBtn);
            this.groupBox1.Controls.Add(this.logText);
            this.groupBox1.Location = new System.Drawing.Point(273, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(372, 464);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Log";
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.clearBtn.Location = new System.Drawing.Point(291, 437);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(75, 23);
            this.clearBtn.TabIndex = 3;
            this.clearBtn.Text = "&Clear";
            this.clearBtn.UseVisualStyleBackColor = true;
            this.clearBtn.Click += new System.EventHandler(this.clearBtn_Click);
            // 
            // logText
            // 
            this.logText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logText.BackColor = System.Drawing.Color.Black;
            this.logText.ForeColor = System.Drawing.Color.LimeGreen;
            this.logText.Location = new System.Drawing.Point(6, 19);
            this.logText.Multiline = true;
            this.logText.Name = "logText";
            this.logText.ReadOnly = true;
            this.logText.Size = new System.Drawing.Size(360, 416);
            this.logText.TabIndex = 1;
            // 
            // ejectBtn
            // 
            this.ejectBtn.Location = new System.Drawing.Point(10, 406);
            this.ejectBtn.Name = "ejectBtn";
            this.ejectBtn.Size = new System.Drawing.Size(75, 23);
            this.ejectBtn.TabIndex = 4;
            this.ejectBtn.Text = "&Eject Key";
            this.ejectBtn.UseVisualStyleBackColor = true;
            this.ejectBtn.Click += new System.EventHandler(this.ejectBtn_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.deviceName);
            this.groupBox3.Controls.Add(this.groupBox2);
            this.groupBox3.Controls.Add(this.stateLbl);
            this.groupBox3.Controls.Add(this.removeBtn);
            this.groupBox3.Controls.Add(this.addBtn);
            this.groupBox3.Controls.Add(this.ejectBtn);
            this.groupBox3.Controls.Add(this.devList);
            this.groupBox3.Location = new System.Drawing.Point(12, 13);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(255, 464);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Available Devices";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.pairingTabs);
            this.groupBox2.Location = new System.Drawing.Point(7, 76);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(243, 319);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Pairing";
            // 
            // pairingTabs
            // 
            this.pairingTabs.Controls.Add(this.JPAKETab);
            this.pairingTabs.Controls.Add(this.ECDHTab);
            this.pairingTabs.Location = new System.Drawing.Point(10, 16);
            this.pairingTabs.Name = "pairingTabs";
            this.pairingTabs.SelectedIndex = 0;
            this.pairingTabs.Size = new System.Drawing.Size(229, 297);
            this.pairingTabs.TabIndex = 6;
            // 
            // JPAKETab
            // 
            this.JPAKETab.BackColor = System.Drawing.SystemColors.Control;
            this.JPAKETab.Controls.Add(this.pairingSeedLbl);
            this.JPAKETab.Controls.Add(this.pairingBtn);
            this.JPAKETab.Controls.Add(this.pairingSeedQrCode);
            this.JPAKETab.Location = new System.Drawing.Point(4, 22);
            this.JPAKETab.Name = "JPAKETab";
            this.JPAKETab.Padding = new System.Windows.Forms.Padding(3);
            this.JPAKETab.Size = new System.Drawing.Size(221, 271);
            this.JPAKETab.TabIndex = 0;
            this.JPAKETab.Text = "JPAKE";
            // 
            // pairingSeedLbl
            // 
            this.pairingSeedLbl.Font = new System.Drawing.Font("Consolas", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pairingSeedLbl.Location = new System.Drawing.Point(6, 214);
            this.pairingSeedLbl.Name = "pairingSeedLbl";
            this.pairingSeedLbl.Size = new System.Drawing.Size(204, 26);
            this.pairingSeedLbl.TabIndex = 7;
            this.pairingSeedLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pairingBtn
            // 
            this.pairingBtn.Enabled = false;
            this.pairingBtn.Location = new System.Drawing.Point(6, 243);
            this.pairingBtn.Name = "pairingBtn";
            this.pairingBtn.Size = new System.Drawing.Size(204, 23);
            this.pairingBtn.TabIndex = 6;
            this.pairingBtn.Text = "&Start pairing";
            this.pairingBtn.UseVisualStyleBackColor = true;
            this.pairingBtn.Click += new System.EventHandler(this.pairingBtn_Click);
            // 
            // pairingSeedQrCode
            // 
            this.pairingSeedQrCode.Image = ((System.Drawing.Image)(resources.GetObject("pairingSeedQrCode.Image")));
            this.pairingSeedQrCode.Location = new System.Drawing.Point(6, 7);
            this.pairingSeedQrCode.Name = "pairingSeedQrCode";
            this.pairingSeedQrCode.Size = new System.Drawing.Size(204, 204);
            this.pairingSeedQrCode.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pairingSeedQrCode.TabIndex = 8;
            this.pairingSeedQrCode.TabStop = false;
            // 
            // ECDHTab
            // 
            this.ECDHTab.BackColor = System.Drawing.SystemColors.Control;
            this.ECDHTab.Controls.Add(this.groupBox5);
            this.ECDHTab.Controls.Add(this.groupBox4);
            this.ECDHTab.Location = new System.Drawing.Point(4, 22);
            this.ECDHTab.Name = "ECDHTab";
            this.ECDHTab.Padding = new System.Windows.Forms.Padding(3);
            this.ECDHTab.Size = new System.Drawing.Size(221, 271);
            this.ECDHTab.TabIndex = 1;
            this.ECDHTab.Text = "ECDH";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.ecdhStop);
            this.groupBox5.Controls.Add(this.ecdhStart);
            this.groupBox5.Controls.Add(this.label2);
            this.groupBox5.Controls.Add(this.ecdhTimeout);
            this.groupBox5.Location = new System.Drawing.Point(107, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(93, 102);
            this.groupBox5.TabIndex = 7;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Pairing";
            // 
            // ecdhStop
            // 
            this.ecdhStop.Location = new System.Drawing.Point(6, 71);
            this.ecdhStop.Name = "ecdhStop";
            this.ecdhStop.Size = new System.Drawing.Size(75, 23);
            this.ecdhStop.TabIndex = 6;
            this.ecdhStop.Text = "Stop";
            this.ecdhStop.UseVisualStyleBackColor = true;
            this.ecdhStop.Click += new System.EventHandler(this.ecdhStop_Click);
            // 
            // ecdhStart
            // 
            this.ecdhStart.Location = new System.Drawing.Point(6, 42);
            this.ecdhStart.Name = "ecdhStart";
            this.ecdhStart.Size = new System.Drawing.Size(75, 23);
            this.ecdhStart.TabIndex = 5;
            this.ecdhStart.Text = "Start";
            this.ecdhStart.UseVisualStyleBackColor = true;
            this.ecdhStart.Click += new System.EventHandler(this.ecdhStart_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(63, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(12, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "s";
            // 
            // ecdhTimeout
            // 
            this.ecdhTimeout.Location = new System.Drawing.Point(6, 19);
            this.ecdhTimeout.Maximum = new decimal(new int[] {
            87600,
            0,
            0,
            0});
            this.ecdhTimeout.Name = "ecdhTimeout";
            this.ecdhTimeout.Size = new System.Drawing.Size(51, 20);
            this.ecdhTimeout.TabIndex = 3;
            this.ecdhTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.discDisable);
            this.groupBox4.Controls.Add(this.discEnable);
            this.groupBox4.Controls.Add(this.label1);
            this.groupBox4.Controls.Add(this.discTimeout);
            this.groupBox4.Location = new System.Drawing.Point(3, 6);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(93, 102);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Discovery";
            // 
            // discDisable
            // 
            this.discDisable.Location = new System.Drawing.Point(6, 71);
            this.discDisable.Name = "discDisable";
            this.discDisable.Size = new System.Drawing.Size(75, 23);
            this.discDisable.TabIndex = 6;
            this.discDisable.Text = "Disable";
            this.discDisable.UseVisualStyleBackColor = true;
            this.discDisable.Click += new System.EventHandler(this.discDisable_Click);
            // 
            // discEnable
            // 
            this.discEnable.Location = new System.Drawing.Point(6, 42);
            this.discEnable.Name = "discEnable";
            this.discEnable.Size = new System.Drawing.Size(75, 23);
            this.discEnable.TabIndex = 5;
            this.discEnable.Text = "Enable";
            this.discEnable.UseVisualStyleBackColor = true;
            this.discEnable.Click += new System.EventHandler(this.discEnable_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(63, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(12, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "s";
            // 
            // discTimeout
            // 
            this.discTimeout.Location = new System.Drawing.Point(6, 19);
            this.discTimeout.Maximum = new decimal(new int[] {
            87600,
            0,
            0,
            0});
            this.discTimeout.Name = "discTimeout";
            this.discTimeout.Size = new System.Drawing.Size(51, 20);
            this.discTimeout.TabIndex = 3;
            this.discTimeout.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
            // 
            // stateLbl
            // 
            this.stateLbl.BackColor = System.Drawing.Color.Khaki;
            this.stateLbl.Font = new System.Drawing.Font("Consolas", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stateLbl.Location = new System.Drawing.Point(144, 402);
            this.stateLbl.Name = "stateLbl";
            this.stateLbl.Size = new System.Drawing.Size(98, 26);
            this.stateLbl.TabIndex = 9;
            this.stateLbl.Text = "UNKNOWN";
            this.stateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // removeBtn
            // 
            this.removeBtn.Location = new System.Drawing.Point(127, 47);
            this.removeBtn.Name = "removeBtn";
            this.removeBtn.Size = new System.Drawing.Size(94, 23);
            this.removeBtn.TabIndex = 7;
            this.removeBtn.Text = "&Remove device";
            this.removeBtn.UseVisualStyleBackColor = true;
            this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
            // 
            // addBtn
            // 
            this.addBtn.Location = new System.Drawing.Point(17, 47);
            this.addBtn.Name = "addBtn";
            this.addBtn.Size = new System.Drawing.Size(75, 23);
            this.addBtn.TabIndex = 6;
            this.addBtn.Text = "&Add device";
            this.addBtn.UseVisualStyleBackColor = true;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // devList
            // 
            this.devList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.devList.FormattingEnabled = true;
            this.devList.Location = new System.Drawing.Point(10, 20);
            this.devList.Name = "devList";
            this.devList.Size = new System.Drawing.Size(211, 21);
            this.devList.TabIndex = 0;
            this.devList.SelectedIndexChanged += new System.EventHandler(this.devList_SelectedIndexChanged);
            // 
            // stateTmr
            // 
            this.stateTmr.Enabled = true;
            this.stateTmr.Interval = 1000;
            this.stateTmr.Tick += new System.EventHandler(this.stateTmr_Tick);
            // 
            // deviceName
            // 
            this.deviceName.AutoSize = true;
            this.deviceName.Location = new System.Drawing.Point(10, 436);
            this.deviceName.Name = "deviceName";
            this.deviceName.Size = new System.Drawing.Size(0, 13);
            this.deviceName.TabIndex = 10;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(650, 489);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Text = "Smartphone Virtual Reader Control";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.pairingTabs.ResumeLayout(false);
            this.JPAKETab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pairingSeedQrCode)).EndInit();
            this.ECDHTab.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ecdhTimeout)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.discTimeout)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
