/*
 * Provides a screen for choosing a serial port and baud rate, starting or stopping a shared NMEA
 * parser, and watching live fix, speed, heading, satellite signal and PDOP data. The load handler
 * reads the XMLSettings singleton, fills both dropdowns from it and subscribes six parser events.
 * The closing handler writes the chosen port and baud back, saves, and unsubscribes the same six.
 * Each event handler writes straight into labels, the twelve satellite bars or the compass image.
 * SetScreenGPSStatus keeps Start and Stop in opposite enabled states, and the form never disposes
 * the parser it is given.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaTo.Lib;
using GpsToolsNET;

namespace ZenlaTo
{
	/// <summary>
	/// Summary description for frmGPSSetup.
	/// </summary>
    public class frmGPSSetup : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

       
        /// <summary>
        /// Null until the Load handler runs, so event handlers and the closing handler depend on
        /// Load having happened first.
        /// </summary>
        private XMLSettings _Settings;
        private NmeaParser _NMEAParser;
		
		public frmGPSSetup(GpsToolsNET.NmeaParser nmeaParser)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // No field initializer or designer code sets this field, so it is always null here and
            // the supplied parser is always stored.
            if (_NMEAParser == null)
            {
                _NMEAParser = nmeaParser;
            }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when disposing is true are managed components released; the parser is not part
			// of components and is left alone.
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.lblSatellites = new System.Windows.Forms.Label();
			this.lComStatus = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblLongLabel = new System.Windows.Forms.Label();
			this.lblLatLabel = new System.Windows.Forms.Label();
			this.ddBaudRate = new System.Windows.Forms.ComboBox();
			this.ddPort = new System.Windows.Forms.ComboBox();
			this.bStop = new System.Windows.Forms.Button();
			this.bStart = new System.Windows.Forms.Button();
			this.lblLatitude = new System.Windows.Forms.Label();
			this.lblLongitude = new System.Windows.Forms.Label();
			this.lblAltSea = new System.Windows.Forms.Label();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.pnlSats = new System.Windows.Forms.Panel();
			this.pbSat12 = new System.Windows.Forms.ProgressBar();
			this.pbSat6 = new System.Windows.Forms.ProgressBar();
			this.pbSat11 = new System.Windows.Forms.ProgressBar();
			this.pbSat5 = new System.Windows.Forms.ProgressBar();
			this.pbSat10 = new System.Windows.Forms.ProgressBar();
			this.pbSat4 = new System.Windows.Forms.ProgressBar();
			this.pbSat9 = new System.Windows.Forms.ProgressBar();
			this.pbSat3 = new System.Windows.Forms.ProgressBar();
			this.pbSat8 = new System.Windows.Forms.ProgressBar();
			this.pbSat2 = new System.Windows.Forms.ProgressBar();
			this.pbSat7 = new System.Windows.Forms.ProgressBar();
			this.pbSat1 = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pbCompass = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lblHeading = new System.Windows.Forms.Label();
			this.lblPDOP = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.pnlSats.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblSatellites
			// 
			this.lblSatellites.Location = new System.Drawing.Point(3, 111);
			this.lblSatellites.Name = "lblSatellites";
			this.lblSatellites.Size = new System.Drawing.Size(96, 12);
			this.lblSatellites.Text = "Satellites";
			// 
			// lComStatus
			// 
			this.lComStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lComStatus.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.lComStatus.Location = new System.Drawing.Point(118, 93);
			this.lComStatus.Name = "lComStatus";
			this.lComStatus.Size = new System.Drawing.Size(119, 17);
			this.lComStatus.Text = "Port not opened";
			this.lComStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label8
			// 
			this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label8.Location = new System.Drawing.Point(118, 141);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(32, 16);
			this.label8.Text = "Baud";
			// 
			// label7
			// 
			this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label7.Location = new System.Drawing.Point(118, 117);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(32, 16);
			this.label7.Text = "Port";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(9, 54);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(46, 16);
			this.label5.Text = "Speed:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 38);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(50, 16);
			this.label4.Text = "Altitude:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLongLabel
			// 
			this.lblLongLabel.Location = new System.Drawing.Point(-21, 18);
			this.lblLongLabel.Name = "lblLongLabel";
			this.lblLongLabel.Size = new System.Drawing.Size(76, 16);
			this.lblLongLabel.Text = "Long:";
			this.lblLongLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblLatLabel
			// 
			this.lblLatLabel.Location = new System.Drawing.Point(-21, 2);
			this.lblLatLabel.Name = "lblLatLabel";
			this.lblLatLabel.Size = new System.Drawing.Size(76, 16);
			this.lblLatLabel.Text = "Lat:";
			this.lblLatLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// ddBaudRate
			// 
			this.ddBaudRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ddBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddBaudRate.Location = new System.Drawing.Point(154, 137);
			this.ddBaudRate.Name = "ddBaudRate";
			this.ddBaudRate.Size = new System.Drawing.Size(83, 22);
			this.ddBaudRate.TabIndex = 56;
			// 
			// ddPort
			// 
			this.ddPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ddPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ddPort.Location = new System.Drawing.Point(154, 113);
			this.ddPort.Name = "ddPort";
			this.ddPort.Size = new System.Drawing.Size(83, 22);
			this.ddPort.TabIndex = 57;
			// 
			// bStop
			// 
			this.bStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bStop.Enabled = false;
			this.bStop.Location = new System.Drawing.Point(118, 164);
			this.bStop.Name = "bStop";
			this.bStop.Size = new System.Drawing.Size(57, 22);
			this.bStop.TabIndex = 58;
			this.bStop.Text = "Stop";
			this.bStop.Click += new System.EventHandler(this.bStop_Click);
			// 
			// bStart
			// 
			this.bStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.bStart.Location = new System.Drawing.Point(180, 164);
			this.bStart.Name = "bStart";
			this.bStart.Size = new System.Drawing.Size(57, 22);
			this.bStart.TabIndex = 59;
			this.bStart.Text = "Start";
			this.bStart.Click += new System.EventHandler(this.bStart_Click);
			// 
			// lblLatitude
			// 
			this.lblLatitude.Location = new System.Drawing.Point(59, 2);
			this.lblLatitude.Name = "lblLatitude";
			this.lblLatitude.Size = new System.Drawing.Size(91, 15);
			// 
			// lblLongitude
			// 
			this.lblLongitude.Location = new System.Drawing.Point(59, 19);
			this.lblLongitude.Name = "lblLongitude";
			this.lblLongitude.Size = new System.Drawing.Size(91, 15);
			// 
			// lblAltSea
			// 
			this.lblAltSea.Location = new System.Drawing.Point(59, 38);
			this.lblAltSea.Name = "lblAltSea";
			this.lblAltSea.Size = new System.Drawing.Size(76, 15);
			// 
			// lblSpeed
			// 
			this.lblSpeed.Location = new System.Drawing.Point(59, 55);
			this.lblSpeed.Name = "lblSpeed";
			this.lblSpeed.Size = new System.Drawing.Size(76, 15);
			// 
			// pnlSats
			// 
			this.pnlSats.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlSats.Controls.Add(this.pbSat12);
			this.pnlSats.Controls.Add(this.pbSat6);
			this.pnlSats.Controls.Add(this.pbSat11);
			this.pnlSats.Controls.Add(this.pbSat5);
			this.pnlSats.Controls.Add(this.pbSat10);
			this.pnlSats.Controls.Add(this.pbSat4);
			this.pnlSats.Controls.Add(this.pbSat9);
			this.pnlSats.Controls.Add(this.pbSat3);
			this.pnlSats.Controls.Add(this.pbSat8);
			this.pnlSats.Controls.Add(this.pbSat2);
			this.pnlSats.Controls.Add(this.pbSat7);
			this.pnlSats.Controls.Add(this.pbSat1);
			this.pnlSats.Location = new System.Drawing.Point(3, 126);
			this.pnlSats.Name = "pnlSats";
			this.pnlSats.Size = new System.Drawing.Size(110, 61);
			this.pnlSats.Resize += new System.EventHandler(this.pnlSats_Resize);
			// 
			// pbSat12
			// 
			this.pbSat12.Location = new System.Drawing.Point(58, 51);
			this.pbSat12.Maximum = 99;
			this.pbSat12.Name = "pbSat12";
			this.pbSat12.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat6
			// 
			this.pbSat6.Location = new System.Drawing.Point(1, 51);
			this.pbSat6.Maximum = 99;
			this.pbSat6.Name = "pbSat6";
			this.pbSat6.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat11
			// 
			this.pbSat11.Location = new System.Drawing.Point(58, 41);
			this.pbSat11.Maximum = 99;
			this.pbSat11.Name = "pbSat11";
			this.pbSat11.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat5
			// 
			this.pbSat5.Location = new System.Drawing.Point(1, 41);
			this.pbSat5.Maximum = 99;
			this.pbSat5.Name = "pbSat5";
			this.pbSat5.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat10
			// 
			this.pbSat10.Location = new System.Drawing.Point(58, 31);
			this.pbSat10.Maximum = 99;
			this.pbSat10.Name = "pbSat10";
			this.pbSat10.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat4
			// 
			this.pbSat4.Location = new System.Drawing.Point(1, 31);
			this.pbSat4.Maximum = 99;
			this.pbSat4.Name = "pbSat4";
			this.pbSat4.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat9
			// 
			this.pbSat9.Location = new System.Drawing.Point(58, 21);
			this.pbSat9.Maximum = 99;
			this.pbSat9.Name = "pbSat9";
			this.pbSat9.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat3
			// 
			this.pbSat3.Location = new System.Drawing.Point(1, 21);
			this.pbSat3.Maximum = 99;
			this.pbSat3.Name = "pbSat3";
			this.pbSat3.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat8
			// 
			this.pbSat8.Location = new System.Drawing.Point(58, 11);
			this.pbSat8.Maximum = 99;
			this.pbSat8.Name = "pbSat8";
			this.pbSat8.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat2
			// 
			this.pbSat2.Location = new System.Drawing.Point(1, 11);
			this.pbSat2.Maximum = 99;
			this.pbSat2.Name = "pbSat2";
			this.pbSat2.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat7
			// 
			this.pbSat7.Location = new System.Drawing.Point(58, 1);
			this.pbSat7.Maximum = 99;
			this.pbSat7.Name = "pbSat7";
			this.pbSat7.Size = new System.Drawing.Size(50, 8);
			// 
			// pbSat1
			// 
			this.pbSat1.Location = new System.Drawing.Point(1, 1);
			this.pbSat1.Maximum = 99;
			this.pbSat1.Name = "pbSat1";
			this.pbSat1.Size = new System.Drawing.Size(50, 8);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Silver;
			this.panel1.Location = new System.Drawing.Point(13, 35);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(130, 1);
			// 
			// pbCompass
			// 
			this.pbCompass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.pbCompass.Location = new System.Drawing.Point(141, 3);
			this.pbCompass.Name = "pbCompass";
			this.pbCompass.Size = new System.Drawing.Size(99, 86);
			this.pbCompass.Resize += new System.EventHandler(this.pbCompass_Resize);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 70);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 16);
			this.label1.Text = "Heading:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblHeading
			// 
			this.lblHeading.Location = new System.Drawing.Point(59, 70);
			this.lblHeading.Name = "lblHeading";
			this.lblHeading.Size = new System.Drawing.Size(55, 16);
			// 
			// lblPDOP
			// 
			this.lblPDOP.Location = new System.Drawing.Point(59, 91);
			this.lblPDOP.Name = "lblPDOP";
			this.lblPDOP.Size = new System.Drawing.Size(55, 16);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(2, 91);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(53, 16);
			this.label9.Text = "PDOP:";
			this.label9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.Silver;
			this.panel3.Location = new System.Drawing.Point(13, 88);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(130, 1);
			// 
			// frmGPSSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.lblPDOP);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.lblHeading);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pbCompass);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pnlSats);
			this.Controls.Add(this.lblSpeed);
			this.Controls.Add(this.lblAltSea);
			this.Controls.Add(this.lblLongitude);
			this.Controls.Add(this.lblLatitude);
			this.Controls.Add(this.lblSatellites);
			this.Controls.Add(this.lComStatus);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblLongLabel);
			this.Controls.Add(this.lblLatLabel);
			this.Controls.Add(this.ddBaudRate);
			this.Controls.Add(this.ddPort);
			this.Controls.Add(this.bStop);
			this.Controls.Add(this.bStart);
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "frmGPSSetup";
			this.Text = "GPS Setup";
			this.Load += new System.EventHandler(this.GPS_Config_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmGPSSetup_Closing);
			this.pnlSats.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label lblSatellites;
		private System.Windows.Forms.Label lComStatus;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblLongLabel;
		private System.Windows.Forms.Label lblLatLabel;
		private System.Windows.Forms.ComboBox ddBaudRate;
		private System.Windows.Forms.ComboBox ddPort;
		private System.Windows.Forms.Button bStop;
		private System.Windows.Forms.Button bStart;
		private System.Windows.Forms.Label lblLatitude;
		private System.Windows.Forms.Label lblLongitude;
		private System.Windows.Forms.Label lblAltSea;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Panel pnlSats;
		private System.Windows.Forms.ProgressBar pbSat12;
		private System.Windows.Forms.ProgressBar pbSat6;
		private System.Windows.Forms.ProgressBar pbSat11;
		private System.Windows.Forms.ProgressBar pbSat5;
		private System.Windows.Forms.ProgressBar pbSat10;
		private System.Windows.Forms.ProgressBar pbSat4;
		private System.Windows.Forms.ProgressBar pbSat9;
		private System.Windows.Forms.ProgressBar pbSat3;
		private System.Windows.Forms.ProgressBar pbSat8;
		private System.Windows.Forms.ProgressBar pbSat2;
		private System.Windows.Forms.ProgressBar pbSat7;
		private System.Windows.Forms.ProgressBar pbSat1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.PictureBox pbCompass;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblHeading;
		private System.Windows.Forms.Label lblPDOP;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Panel panel3;
   
   
		
		
		private void bStop_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Order is port off, then buttons and status text, then the log file; an exception
				// skips the remaining steps and is shown in a message box.
				_NMEAParser.PortEnabled = false;
				SetScreenGPSStatus(false);
                GPSLog.GetInstance().CloseFile();
			}
			catch(Exception ex)
			{ MessageBox.Show(ex.Message);
			}
		}

        private void bStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Item 0 is "Auto" and items 1 to 9 are "COM 1" to "COM 9", so the index equals
                // the COM number, 0 means Auto, and no selection sends -1.
                _NMEAParser.ComPort = (short)ddPort.SelectedIndex;
                // Index 0 ("Auto") sends baud 0; any other item is parsed, so "9600" becomes 9600.
                // With no selection the index is -1, SelectedItem is null, and the resulting
                // exception is reported by the catch.
                if (ddBaudRate.SelectedIndex == 0)
                    _NMEAParser.BaudRate = 0;
                else
                {
                    string strBaudrate = ddBaudRate.SelectedItem.ToString();
                    _NMEAParser.BaudRate = Convert.ToInt32(strBaudrate);
                }
                _NMEAParser.PortEnabled = true;
                SetScreenGPSStatus(true);
                // Must follow SetScreenGPSStatus, which has just written "GPS Connected!"; this
                // overwrites it until a com-status event arrives.
                lComStatus.Text = "Connecting...";
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message); }
        }

        private void GPS_Config_Load(object sender, System.EventArgs e)
        {
            // Settings must be loaded before the dropdown setup, which reads GPSBaud and GPSPort
            // from them.
            _Settings = XMLSettings.GetInstance();

            init_port_baudrate_dd();

            // Each subscription here has a matching removal in frmGPSSetup_Closing; delegates
            // built from the same instance method compare equal, so the new delegate there removes
            // this one.
            _NMEAParser.Generic += new GpsToolsNET.Generic(objParser_Generic);
            _NMEAParser.OnComStatus += new GpsToolsNET.OnComStatus(objParser_OnComStatus);
            _NMEAParser.OnGpsFix += new GpsToolsNET.OnGpsFix(objParser_OnGpsFix);
            _NMEAParser.OnMovement += new GpsToolsNET.OnMovement(objParser_OnMovement);
            _NMEAParser.OnSatellites += new GpsToolsNET.OnSatellites(objParser_OnSatellites);
            _NMEAParser.OnQuality += new GpsToolsNET.OnQuality(_NMEAParser_OnQuality);

            // "Datum" shows latitude and longitude captions; any other value shows North and East,
            // matching the branch in objParser_OnGpsFix.
            if (_Settings.PositionDisplay.Equals("Datum"))
            {
                this.lblLatLabel.Text = "Lat:";
                this.lblLongLabel.Text = "Long:";
            }
            else
            {
                this.lblLatLabel.Text = "North:";
                this.lblLongLabel.Text = "East:";
            }

            // Reflects a connection that was already running before this form opened.
            SetScreenGPSStatus(_NMEAParser.GetComStatus().ValidNmea); // Check if GPS already connected

            // Draws the compass at heading 0 for the box's current size.
            this.pbCompass.Image = Compass.Draw(0, this.pbCompass.Width, this.pbCompass.Height, false);
        }

        private void _NMEAParser_OnQuality(GpsToolsNET.Quality quality)
        {
            if (quality == null)
            {
                lblPDOP.Text = "";
                return;
            }
            // A PDOP of exactly zero is blanked; otherwise it is rounded to two places, so 2.3456
            // shows as 2.35.
            if (quality.PDOP == 0.0f) // GGA can be in the sentence stream but not filled.
            {
                lblPDOP.Text = "";
                return;
            }
            lblPDOP.Text = Convert.ToString(Math.Round(quality.PDOP, 2));
        }

        private void objParser_Generic(GpsToolsNET.NmeaSentence sentence)
        {
        }
        private void objParser_OnGpsFix(GpsFix objFix)
        {
            // Any fix marks the screen connected and brings the form to the front.
            SetScreenGPSStatus(true);
            this.Activate();

            if (_Settings.PositionDisplay.Equals("Datum"))
            {
                lblLatitude.Text = Convert.ToString(Math.Round(objFix.Position.Latitude, 6));
                lblLongitude.Text = Convert.ToString(Math.Round(objFix.Position.Longitude, 6));
            }
            else
            {
                // The position's grid is set from the configured default before northing and
                // easting are read.
                objFix.Position.Grid = (Grid)_Settings.DefaultGrid;
                this.lblLatitude.Text = Convert.ToString(Math.Round(objFix.Position.Northing, 2));
                this.lblLongitude.Text = Convert.ToString(Math.Round(objFix.Position.Easting, 2));
            }

            // Altitude is updated only when FixType is 3; otherwise the label keeps its last
            // value. In feet, 100 metres gives 328.08.
            if (objFix.FixType == 3)
            {
                if (ZenlaTo.Lib.XMLSettings.GetInstance().MeasurementSystem.Equals("Metric"))
                {
                    lblAltSea.Text = Convert.ToString(Math.Round(objFix.Position.Altitude(0), 2)) + " metres";
                }
                else
                {
                    lblAltSea.Text = Convert.ToString(Math.Round(objFix.Position.Altitude(0) * 3.2808398, 2)) + " feet";
                }
            }
        }
        private void objParser_OnSatellites(GpsToolsNET.Satellites objSats)
        {
            // The caption shows the full count even when only the first twelve have bars.
            short sats = objSats.Count;
            this.lblSatellites.Text = "Satellites (" + sats + "):";
            // There are twelve bars; satellites past the twelfth are counted but not shown.
            for (int i = 1; i <= sats && i <= 12; i++)
            {
                // Satellites are read with 1-based indexes, and bars are found by their designer
                // names; SNR is cast to int for bars whose Maximum is 99. Bars above the current
                // count keep their previous values.
                GpsToolsNET.Satellite sat = objSats.Item((short)i);
                (pnlSats.Controls["pbSat" + i] as ProgressBar).Value = (int)sat.SNR;
            }
        }
       

        private void objParser_OnMovement(GpsToolsNET.Movement objMove)
        {
            if (_Settings.MeasurementSystem == "Metric")
            {
                lblSpeed.Text = Math.Round(objMove.Speed((short)2), 2).ToString() + " km/h";
            }
            else
            {
                lblSpeed.Text = Math.Round(objMove.Speed((short)3), 2).ToString() + " mi/h";
            }
            // The same heading is shown as text and used to redraw the compass.
            lblHeading.Text = objMove.Heading.ToString(); 
            this.pbCompass.Image = Compass.Draw(objMove.Heading, this.pbCompass.Width, this.pbCompass.Height, false);

        }

        private void objParser_OnComStatus(GpsToolsNET.ComStatus objComStatus)
        {
            // Runs before the text below so that the specific message overrides the generic one.
            SetScreenGPSStatus(objComStatus.ValidNmea);
            if (objComStatus.ValidNmea)
            {
                int baud = objComStatus.BaudRate;
                short port = objComStatus.ComPort;
                // Port -1 gets its own message; otherwise, for example, port 3 at 4800 shows "GPS
                // OK!\n COM 3, 4800".
                if (port == -1)
                {
                    lComStatus.Text = "GpsGate Direct!";
                }
                else
                {
                    lComStatus.Text = "GPS OK!\n COM " + port.ToString() + ", " + baud.ToString() ;
                }

            }
            else
            {
                lComStatus.Text = "Trying to connect...";
            }
        }
        private void frmGPSSetup_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stored as display strings such as "COM 3" or "Auto", which SetSelectedComboItem
            // matches exactly on the next load.
            if (ddBaudRate.SelectedItem != null)
                _Settings.GPSBaud = ddBaudRate.SelectedItem.ToString();
            if (ddPort.SelectedItem != null)
                _Settings.GPSPort = ddPort.SelectedItem.ToString();
            _Settings.SaveToXML();
            // The parser is passed in from outside, so without these removals it would keep
            // calling handlers on this closed form.
            _NMEAParser.Generic -= new GpsToolsNET.Generic(objParser_Generic);
            _NMEAParser.OnComStatus -= new GpsToolsNET.OnComStatus(objParser_OnComStatus);
            _NMEAParser.OnGpsFix -= new GpsToolsNET.OnGpsFix(objParser_OnGpsFix);
            _NMEAParser.OnMovement -= new GpsToolsNET.OnMovement(objParser_OnMovement);
            _NMEAParser.OnSatellites -= new GpsToolsNET.OnSatellites(objParser_OnSatellites);
            _NMEAParser.OnQuality -= new GpsToolsNET.OnQuality(_NMEAParser_OnQuality);

        }

        #region Private Methods

        private void init_port_baudrate_dd()
        {
            ddPort.Items.Add("Auto");
            // Adds COM 1 to COM 9 after "Auto", keeping index equal to port number.
            for (short i = 1; i < 10; i++)
                ddPort.Items.Add("COM " + i);
            // "Auto" must stay at index 0 because bStart_Click treats index 0 as automatic baud.
            ddBaudRate.Items.Add("Auto");
            ddBaudRate.Items.Add("4800");
            ddBaudRate.Items.Add("9600");
            ddBaudRate.Items.Add("19200");
            ddBaudRate.Items.Add("14400");
            ddBaudRate.Items.Add("38400");
            ddBaudRate.Items.Add("57600");
            SetSelectedComboItem(ddBaudRate, _Settings.GPSBaud);
            SetSelectedComboItem(ddPort, _Settings.GPSPort);
        }
        /// <summary>
        /// Selects the first item whose text equals the given string exactly; with no match or a
        /// null string the selection is left unchanged.
        /// </summary>
        private void SetSelectedComboItem(ComboBox cbo, string text)
        {
            for (int i = 0; i < cbo.Items.Count; i++)
            {
                if (cbo.Items[i].ToString() == text)
                {
                    cbo.SelectedIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// Start and Stop are always set to opposite states, so only one is clickable.
        /// </summary>
        private void SetScreenGPSStatus(bool connected)
        {
            bStop.Enabled = connected;
            bStart.Enabled = !connected;
            if (connected)
            {
                lComStatus.Text = "GPS Connected!";
            }
            else
            {
                lComStatus.Text = "Port not opened";
            }
        }
        #endregion

        private void pnlSats_Resize(object sender, System.EventArgs e)
        {
            for (int i = 0; i < 12; i++)
            {
                // Relies on the panel holding exactly the twelve progress bars. With the panel 110
                // wide, each bar becomes 110 / 2 - 10 = 45 wide.
                ProgressBar pb = pnlSats.Controls[i] as ProgressBar;
                pb.Width = pnlSats.Width / 2 - 10;
                // A bar already right of x = 10 is treated as right column and moved to width + 9
                // (54 for width 45); the others go to x = 1.
                pb.Left = pb.Left > 10 ? pb.Width + 9 : 1;
            }
        }

        private void pbCompass_Resize(object sender, System.EventArgs e)
        {
            // Redraws at the new size but resets the heading to 0 until the next movement event.
            this.pbCompass.Image = Compass.Draw(0, this.pbCompass.Width, this.pbCompass.Height, false);
        }


	}
}
