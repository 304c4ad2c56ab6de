/*
 * Main window that hosts the explorer control and manages the PLC link behind it. The ribbon's
 * connect button opens the channel named in the communication settings and hands the resulting PLC
 * object to the explorer. Serial and calling Ethernet channels yield a PLC at once, while a
 * listening Ethernet channel only opens its port and supplies the PLC when its connection-accepted
 * event fires. Closing runs Abort, then Disconnect once the abort-completed event arrives, then a
 * UI-thread step that clears the explorer and re-enables Settings. Settings are read again from
 * CommunicationSettings at each step instead of being cached, and channel callbacks reach the
 * controls through UpdateUI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Evteria.ComDriver;
using static Evteria.ComDriver.SD;
using Tools;

namespace NorlaTor
{
    public partial class MainView : System.Windows.Forms.Form
    {

        /// <summary>
        /// PLC currently given to the explorer, set by connect or by the accepted-connection
        /// handler; disconnect and the abort callbacks test it for null to pick their path.
        /// </summary>
        private PLC m_PLC = null;
        /// <summary>
        /// Toggle state of the connect button; it drives the button's caption and icon and whether
        /// the next click opens or closes.
        /// </summary>
        private bool connected = false;

        /// <summary>
        /// Listener whose status event is subscribed, kept so the handler can be removed before
        /// another listener is hooked or when settings move away from listening.
        /// </summary>
        private EthernetListener statusHookedListener = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
        private System.Windows.Forms.Panel Form1_Fill_Panel;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _MainView_Toolbars_Dock_Area_Bottom;

        public MainView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must follow InitializeComponent, because the toolbar manager is created there.
            this.ultraToolbarsManager1.CreationFilter = new MyCreationFilter();


            // FORCE THE USE OF THE 'OFFICE 2007' COLOR SCHEME
            Infragistics.Win.Office2007ColorTable.ColorScheme = Infragistics.Win.Office2007ColorScheme.Silver;
            // The link starts closed, so the close tool starts disabled.
            this.ultraToolbarsManager1.Tools["toolDisconnect"].SharedProps.Enabled = false;

             CommunicationSettings comSettings = new CommunicationSettings();
            PlcComConfig comConfig = comSettings.GetPlcComConfig();
            string comSettingsString = getComSettingsAsString(comConfig);
            sdCardExplorer1.ConnectionText = comSettingsString;

            
            sdCardExplorer1.ConnectionText = comSettingsString;

            // connected is still false here, so the caption resolves to "Listen" or "Open".
            if (comConfig.Channel is EthernetListener)
            {
                this.ultraToolbarsManager1.Tools["toolConnect"].SharedProps.Caption = (connected == true) ? "Stop Listening" : "Listen";
                // Subscribes to listener status at startup so the connection text follows the port
                // state before any click.
                hookListenerToStatus();
            }
            else
            {
                this.ultraToolbarsManager1.Tools["toolConnect"].SharedProps.Caption = (connected == true) ? "Close" : "Open";
            }


            

        }

        private void ultraToolbarsManager1_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            // Hides the add/remove item from the quick access toolbar's dropdown list.
            e.ShowQuickAccessToolbarAddRemoveMenuItem = false;
        }

        private void ultraToolbarsManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            PlcComConfig comConfig = null;
            CommunicationSettings comSettings = null;
            switch (e.Tool.Key)
            {
                // Show dialog to config the communication with the PLC
                case "toolComSettings":
                    // A fresh settings object is built, and the dialog's result is used only when
                    // the user confirms with OK.
                    comSettings = new CommunicationSettings();
                    if (comSettings.ShowDialog() == DialogResult.OK)
                    {
                        comConfig = comSettings.GetPlcComConfig();
                        string connectionText = getComSettingsAsString(comConfig);
                        sdCardExplorer1.ConnectionText = connectionText;

                        // Caption and status hook follow the newly chosen channel kind: listening
                        // shows live port status, while other kinds drop any earlier status
                        // subscription.
                        if (comConfig.Channel is EthernetListener)
                        {
                            this.ultraToolbarsManager1.Tools["toolConnect"].SharedProps.Caption = (connected == true) ? "Stop Listening" : "Listen";
                            hookListenerToStatus();
                        }
                        else
                        {
                            this.ultraToolbarsManager1.Tools["toolConnect"].SharedProps.Caption = (connected == true) ? "Close" : "Open";
                            unHookListenerToStatus();
                        }
                    }

                    break;

                // Connect/Disconnect
                case "toolConnect":
                    if (connected == false)  // connect...
                    {
                        // Set before connect() runs so the listener path can clear it from its
                        // finally block, and connect() then returns that flag.
                        connected = true;
                        if (connect() == false)
                        {
                            // A failed open still runs the close sequence, which resets the
                            // explorer and re-enables Settings.
                            disconnect();
                            connected = false;
                        }

                    }
                    else		// disconnect
                    {
                        disconnect();
                        connected = false;

                    }

                    // Settings are read again so the caption wording matches the configured
                    // channel kind for the new state.
                    comSettings = new CommunicationSettings();
                    comConfig = comSettings.GetPlcComConfig();

                    if (comConfig.Channel is EthernetListener)
                    {
                        e.Tool.SharedProps.Caption = (connected == true) ? "Stop Listening" : "Listen";
                    }
                    else
                    {
                        e.Tool.SharedProps.Caption = (connected == true) ? "Close" : "Open";
                    }

                    //icon
                    e.Tool.SharedProps.AppearancesLarge.Appearance.Image = (connected == true) ? NorlaTor.Resource.Disconnect : NorlaTor.Resource.Connect;

                    break;
                case "toolDisconnect":
                    disconnect();

                    break;
                case "toolHelp":
                    // The help file is looked up in the folder the application started from.
                    Help.ShowHelp(null, Application.StartupPath + @"\SDCardSuite.chm");
                    break;
                // Show about dialog
                case "toolAbout":
                    AboutView av = new AboutView();
                    av.ShowDialog();
                    break;

                // Close the app
                case "toolExit":
                    this.Close();
                    break;
            }
        }

        
        /// <summary>
        /// Builds the line shown as the explorer's connection text; for example, a serial channel
        /// with an empty PlcName ends in "PLC Name: undefined", and one named Main ends in "PLC
        /// Name: 'Main'". A channel of any other type gives an empty string.
        /// </summary>
        private string getComSettingsAsString(PlcComConfig plcComConfig)
        {
            string connectionText = "";
            if (plcComConfig.Channel is Serial)
            {
                Serial ser = plcComConfig.Channel as Serial;
                // Replace removes the "BR" and "DB" text from the baud rate and data bit value
                // names so the text keeps only what follows them.
                connectionText = "Serial: " + ser.PortName.ToString() + ", " +
                    ser.BaudRate.ToString().Replace("BR", "") + ", (" +
                    ser.DataBits.ToString().Replace("DB", "") + ", " +
                    ser.Parity + ", " +
                    ser.StopBits + "), Unit ID:" +
                    plcComConfig.UnitID + ", PLC Name: ";

                if (plcComConfig.PlcName == "")
                {
                    connectionText += "undefined";
                }
                else
                {
                    connectionText += "'" + plcComConfig.PlcName + "'";
                }
            }
            else if (plcComConfig.Channel is Ethernet)
            {
                Ethernet eth = plcComConfig.Channel as Ethernet;
                connectionText = "Ethernet (Call, " + eth.Protocol + "): " + eth.RemoteIP + ":" + eth.RemotePort + ", Unit ID:" + plcComConfig.UnitID + ", PLC Name: ";
                if (plcComConfig.PlcName == "")
                {
                    connectionText += "undefined";
                }
                else
                {
                    connectionText += "'" + plcComConfig.PlcName + "'";
                }
            }
            else if (plcComConfig.Channel is EthernetListener)
            {
                // Prefers the listener the factory already holds for that port, so the status of
                // an open listener is shown; when the factory returns null, the configured object
                // is used.
                EthernetListener eth = PLCFactory.GetChannel((plcComConfig.Channel as EthernetListener).LocalPort);
                if (eth == null)
                    eth = plcComConfig.Channel as EthernetListener;
                connectionText = "Ethernet (Listen, Port: " + eth.LocalPort + ", Unit ID:" + plcComConfig.UnitID + "): " + eth.Status;
            }
            return connectionText;

        }


        /// <summary>
        /// Opens the configured channel. A listener only starts listening here, and the explorer
        /// gets its PLC when one calls in; serial and calling Ethernet hand the PLC over at once.
        /// Settings stay disabled while the link is open.
        /// </summary>
        private bool connect()
        {
            CommunicationSettings comSettings = new CommunicationSettings();
            PlcComConfig comConfig = comSettings.GetPlcComConfig();

            // A listener only starts listening here; a PLC arrives later through
            // listener_OnListenerConnectionAccepted.
            if (comConfig.Channel is EthernetListener)
            {
                connectWithListener(comConfig);
                // connectWithListener clears the flag when the port could not be opened.
                return connected;
            }

            try
            {
                m_PLC = PLCFactory.GetPLC(comConfig);
                sdCardExplorer1.Plc = m_PLC;
                // Settings stay locked while a PLC is open, and the close sequence unlocks them.
                this.ultraToolbarsManager1.Tools["toolComSettings"].SharedProps.Enabled = false;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        private void connectWithListener(PlcComConfig plcComConfig)
        {
            // This local shadows the disconnect method, so the finally block calls
            // this.disconnect().
            bool disconnect = false;
            try
            {
                // The form is disabled with a wait cursor while the port opens, and the finally
                // block restores both on every path.
                this.Enabled = false;
                this.Cursor = Cursors.WaitCursor;
                this.ultraToolbarsManager1.Tools["toolComSettings"].SharedProps.Enabled = false;

                EthernetListener listener = plcComConfig.Channel as EthernetListener;
                // Events are attached to the instance the factory holds for this port when there
                // is one, and m_PLC_EventAbortCompleted resolves the same instance to detach them.
                EthernetListener channel = PLCFactory.GetChannel(listener.LocalPort);
                if (channel == null)
                    channel = listener;
                //Attach to events
                channel.OnListenerConnectionAccepted += listener_OnListenerConnectionAccepted;
                channel.OnListenerConnectionClosed += listener_OnListenerConnectionClosed;


                // The returned PLC is not kept; this call is what starts listening, and the PLC is
                // taken later when a connection is accepted.
                PLCFactory.GetPLC(listener);

                hookListenerToStatus();
            }
            catch (ComDriveExceptions ex)
            {
                MessageBox.Show(ex.Message);
                // Only a failed port open closes the link and clears connected; any other error
                // leaves the button in its connected state.
                if (ex.ErrorCode == ComDriveExceptions.ComDriveException.OpenPortFailed)
                    disconnect = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Enabled = true;
                this.Cursor = Cursors.Default;

                if (disconnect)
                {
                    this.disconnect();
                    this.connected = false;
                }

            }
        }

        private void listener_OnListenerConnectionAccepted(PLC plcFromListener)
        {
            MethodInvoker uiDelegate = delegate
            {
                // Runs only while the explorer has no PLC, so a further accepted connection does
                // not replace the one in use.
                if (sdCardExplorer1.Plc == null)
                {
                    try
                    {
                        CommunicationSettings comSettings = new CommunicationSettings();
                        PlcComConfig comConfig = comSettings.GetPlcComConfig();
                        // The PLC is built from the current settings through the factory rather
                        // than from the event argument.
                        m_PLC = PLCFactory.GetPLC(comConfig);
                        sdCardExplorer1.Plc = m_PLC;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }    
                }
            };

            // UpdateUI runs the block on the UI thread whether the event came from there or not.
            UpdateUI(uiDelegate);
        }

        private void listener_OnListenerConnectionClosed(EthernetListener ethernetListener)
        {

            // With a live PLC, the explorer is cleared only after the abort completes; without one
            // it is cleared at once.
            if (m_PLC != null)
            {
                m_PLC.EventAbortCompleted += new PLC.AbortCompletedDelegate(m_PLC_ListenerEventAbortCompleted);
                m_PLC.Abort();
            }
            else
            {
                m_PLC_ListenerEventAbortCompleted();
            }
        }

        private void m_PLC_ListenerEventAbortCompleted()
        {
            MethodInvoker uiDelegate = delegate
            {
                this.sdCardExplorer1.Plc = null;
            };

            UpdateUI(uiDelegate);


        }

        /// <summary>
        /// Abort comes first, and Disconnect runs only in the abort-completed callback, so the PLC
        /// is not disconnected while an operation is still running.
        /// </summary>
        private void disconnect()
        {
            if (m_PLC != null)
            {
                m_PLC.EventAbortCompleted += new PLC.AbortCompletedDelegate(m_PLC_EventAbortCompleted);
                m_PLC.Abort();
            }
            else
            {
                m_PLC_EventAbortCompleted();
            }

        }

        /// <summary>
        /// Ends the close sequence, whether reached from the abort event or called directly when
        /// there is no PLC.
        /// </summary>
        private void m_PLC_EventAbortCompleted()
        {
            if (m_PLC != null)
            {
                m_PLC.Disconnect();
                // Removes the handler added in disconnect so a later abort does not run this close
                // logic again.
                m_PLC.EventAbortCompleted -= new PLC.AbortCompletedDelegate(m_PLC_EventAbortCompleted);

            }
            else
            {
                MethodInvoker uiDelegate = delegate
                {
                    CommunicationSettings comSettings = new CommunicationSettings();
                    PlcComConfig comConfig = comSettings.GetPlcComConfig();
                    // With no PLC, the channel itself is closed, preferring the instance
                    // registered with the factory so that the open one is closed.
                    Channel channel = PLCFactory.GetChannel(comConfig.Channel);
                    if (channel == null)
                        channel = comConfig.Channel;
                    channel.Disconnect();
                };

                UpdateUI(uiDelegate);
            }

            MethodInvoker uiDelegateClose = delegate
            {
                this.sdCardExplorer1.Plc = null;

                CommunicationSettings comSettings = new CommunicationSettings();
                PlcComConfig comConfig = comSettings.GetPlcComConfig();

                if (comConfig.Channel is EthernetListener)
                {
                    EthernetListener listener = comConfig.Channel as EthernetListener;
                    // The listener is resolved the same way as in connectWithListener so the
                    // handlers come off the instance they were added to.
                    EthernetListener channel = PLCFactory.GetChannel(listener.LocalPort);
                    if (channel == null)
                        channel = listener;

                    channel.OnListenerConnectionAccepted -= listener_OnListenerConnectionAccepted;
                    channel.OnListenerConnectionClosed -= listener_OnListenerConnectionClosed;

                }
                // Unlocks Settings, which connect and connectWithListener disabled.
                this.ultraToolbarsManager1.Tools["toolComSettings"].SharedProps.Enabled = true;
            };

            UpdateUI(uiDelegateClose);
            
        }

        /// <summary>
        /// Wrapper for a UI call from a delegate.
        /// </summary>
        /// <param name="uiDelegate"></param>
        protected void UpdateUI(MethodInvoker uiDelegate)
        {
            // Invoke is synchronous, so a caller on another thread waits until the UI thread has
            // run the delegate.
            if (this.InvokeRequired)
            {
                this.Invoke(uiDelegate);
            }
            else
            {
                uiDelegate();
            }
        }



        private void hookListenerToStatus()
        {
            // Removes the old subscription first so one listener's status change is never handled
            // twice and an old listener stops updating the text.
            if (statusHookedListener != null)
            {
                statusHookedListener.OnListenerConnectionStatusChanged -= new EthernetListener.ListenerConnectionStatusChangedDelegate(statusHookedListener_OnListenerConnectionStatusChanged);
            }


            CommunicationSettings comSettings = new CommunicationSettings();
            PlcComConfig comConfig = comSettings.GetPlcComConfig();
            if (comConfig.Channel is EthernetListener)
            {
                EthernetListener eth = PLCFactory.GetChannel(comConfig.Channel) as EthernetListener;
                if (eth == null)
                    eth = comConfig.Channel as EthernetListener;

                eth.OnListenerConnectionStatusChanged += new EthernetListener.ListenerConnectionStatusChangedDelegate(statusHookedListener_OnListenerConnectionStatusChanged);
                statusHookedListener = eth;
                // Writes the current status at once instead of waiting for the next status change.
                string connectionText = "Ethernet (Listen, Port: " + statusHookedListener.LocalPort + ", Unit ID:" + comConfig.UnitID + "): " + statusHookedListener.Status;
                sdCardExplorer1.ConnectionText = connectionText;
            }
        }

        private void unHookListenerToStatus()
        {
            if (statusHookedListener != null)
            {
                // Clearing the field also stops
                // statusHookedListener_OnListenerConnectionStatusChanged from touching the text.
                statusHookedListener.OnListenerConnectionStatusChanged -= new EthernetListener.ListenerConnectionStatusChangedDelegate(statusHookedListener_OnListenerConnectionStatusChanged);
                statusHookedListener = null;
            }
        }


        private void statusHookedListener_OnListenerConnectionStatusChanged(EthernetListener.ConnectionStatus connectionStatus)
        {
            
            // Skips the update once unHookListenerToStatus has cleared the listener.
            if (statusHookedListener != null)
            {
                MethodInvoker uiDelegateClose = delegate
                {
                    CommunicationSettings comSettings = new CommunicationSettings();
                    PlcComConfig comConfig = comSettings.GetPlcComConfig();
                    // Uses the status passed with the event rather than reading it from the
                    // listener; the text follows the same format as the listening branch of
                    // getComSettingsAsString.
                    string connectionText = "Ethernet (Listen, Port: " + statusHookedListener.LocalPort + ", Unit ID:" + comConfig.UnitID + "): " + connectionStatus;
                    sdCardExplorer1.ConnectionText = connectionText;
                };

                UpdateUI(uiDelegateClose);

            }
           

        }


        private Evteria.SdCardExplorer.SdCardExplorer sdCardExplorer1;


        private void MainView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is turned on for the form, so F1 reaches this handler even when a child
            // control has focus.
            if (e.KeyCode == Keys.F1)
            {
                Help.ShowHelp(null, Application.StartupPath + @"\SDCardSuite.chm");
            }
        }

        protected override void Dispose( bool disposing )
        {
            // Managed components are released only on an explicit Dispose, not during
            // finalization.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.UltraWinToolbars.RibbonTab ribbonTab1 = new Infragistics.Win.UltraWinToolbars.RibbonTab("ribbon1");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup1 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolComSettings");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolConnect");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup2 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup2");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
            Infragistics.Win.UltraWinToolbars.RibbonGroup ribbonGroup3 = new Infragistics.Win.UltraWinToolbars.RibbonGroup("ribbonGroup3");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolComSettings");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolDisconnect");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolHelp");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolAbout");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolExit");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolConnect");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainView));
            this.Form1_Fill_Panel = new System.Windows.Forms.Panel();
            this.sdCardExplorer1 = new Evteria.SdCardExplorer.SdCardExplorer();
            this._MainView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
            this._MainView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._MainView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.Form1_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // Form1_Fill_Panel
            // 
            this.Form1_Fill_Panel.Controls.Add(this.sdCardExplorer1);
            this.Form1_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.Form1_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Form1_Fill_Panel.Location = new System.Drawing.Point(8, 158);
            this.Form1_Fill_Panel.Name = "Form1_Fill_Panel";
            this.Form1_Fill_Panel.Size = new System.Drawing.Size(683, 346);
            this.Form1_Fill_Panel.TabIndex = 0;
            // 
            // sdCardExplorer1
            // 
            this.sdCardExplorer1.ConnectionText = "";
            this.sdCardExplorer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sdCardExplorer1.HomeDirectory = ((Evteria.ComDriver.SD.SdFolder) (-1));
            this.sdCardExplorer1.Location = new System.Drawing.Point(0, 0);
            this.sdCardExplorer1.Name = "sdCardExplorer1";
            this.sdCardExplorer1.Plc = null;
            this.sdCardExplorer1.Size = new System.Drawing.Size(683, 346);
            this.sdCardExplorer1.TabIndex = 0;
            this.sdCardExplorer1.WorkingMode = Evteria.SdCardExplorer.SdCardExplorer.enWorkingMode.SdBrowsing;
            // 
            // _MainView_Toolbars_Dock_Area_Left
            // 
            this._MainView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (191)), ((System.Byte) (219)), ((System.Byte) (255)));
            this._MainView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._MainView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainView_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 8;
            this._MainView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 158);
            this._MainView_Toolbars_Dock_Area_Left.Name = "_MainView_Toolbars_Dock_Area_Left";
            this._MainView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(8, 346);
            this._MainView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManager1.Office2007UICompatibility = false;
            this.ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage = ((System.Drawing.Image) (resources.GetObject("ultraToolbarsManager1.Ribbon.ApplicationMenuButtonImage")));
            ribbonTab1.Caption = "Home";
            ribbonGroup1.Caption = "Communication";
            buttonTool7.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool10.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool10});
            ribbonGroup2.Caption = "Help\\About";
            buttonTool12.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            buttonTool13.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool12,
            buttonTool13});
            ribbonGroup3.Caption = "Exit";
            buttonTool14.InstanceProps.MinimumSizeOnRibbon = Infragistics.Win.UltraWinToolbars.RibbonToolSize.Large;
            ribbonGroup3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool14});
            ribbonTab1.Groups.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonGroup[] {
            ribbonGroup1,
            ribbonGroup2,
            ribbonGroup3});
            this.ultraToolbarsManager1.Ribbon.NonInheritedRibbonTabs.AddRange(new Infragistics.Win.UltraWinToolbars.RibbonTab[] {
            ribbonTab1});
            this.ultraToolbarsManager1.Ribbon.Visible = true;
            this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            appearance11.Image = ((object) (resources.GetObject("appearance11.Image")));
            buttonTool2.SharedPropsInternal.AppearancesLarge.Appearance = appearance11;
            buttonTool2.SharedPropsInternal.Caption = "Settings";
            appearance13.Image = ((object) (resources.GetObject("appearance13.Image")));
            buttonTool3.SharedPropsInternal.AppearancesLarge.Appearance = appearance13;
            buttonTool3.SharedPropsInternal.Caption = "Close";
            appearance14.Image = ((object) (resources.GetObject("appearance14.Image")));
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            buttonTool4.SharedPropsInternal.Caption = "Help";
            appearance15.Image = ((object) (resources.GetObject("appearance15.Image")));
            buttonTool8.SharedPropsInternal.AppearancesLarge.Appearance = appearance15;
            buttonTool8.SharedPropsInternal.Caption = "About";
            appearance16.Image = ((object) (resources.GetObject("appearance16.Image")));
            buttonTool9.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            buttonTool9.SharedPropsInternal.Caption = "Exit";
            appearance12.Image = ((object) (resources.GetObject("appearance12.Image")));
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance12;
            buttonTool5.SharedPropsInternal.Caption = "Open";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool2,
            buttonTool3,
            buttonTool4,
            buttonTool8,
            buttonTool9,
            buttonTool5});
            this.ultraToolbarsManager1.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.ultraToolbarsManager1_BeforeToolbarListDropdown);
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
            // 
            // _MainView_Toolbars_Dock_Area_Right
            // 
            this._MainView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (191)), ((System.Byte) (219)), ((System.Byte) (255)));
            this._MainView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._MainView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainView_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 8;
            this._MainView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(691, 158);
            this._MainView_Toolbars_Dock_Area_Right.Name = "_MainView_Toolbars_Dock_Area_Right";
            this._MainView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(8, 346);
            this._MainView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _MainView_Toolbars_Dock_Area_Top
            // 
            this._MainView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (191)), ((System.Byte) (219)), ((System.Byte) (255)));
            this._MainView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._MainView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._MainView_Toolbars_Dock_Area_Top.Name = "_MainView_Toolbars_Dock_Area_Top";
            this._MainView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(699, 158);
            this._MainView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _MainView_Toolbars_Dock_Area_Bottom
            // 
            this._MainView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._MainView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte) (191)), ((System.Byte) (219)), ((System.Byte) (255)));
            this._MainView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._MainView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._MainView_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
            this._MainView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 504);
            this._MainView_Toolbars_Dock_Area_Bottom.Name = "_MainView_Toolbars_Dock_Area_Bottom";
            this._MainView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(699, 8);
            this._MainView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // MainView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 512);
            this.Controls.Add(this.Form1_Fill_Panel);
            this.Controls.Add(this._MainView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._MainView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._MainView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._MainView_Toolbars_Dock_Area_Bottom);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "MainView";
            this.Text = "SD Card Explorer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainView_KeyDown);
            this.Form1_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

    }
}
