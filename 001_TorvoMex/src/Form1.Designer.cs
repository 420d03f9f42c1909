namespace TorvoMex
{
    using System;
    using System.Windows.Forms;
    using System.Drawing.Imaging;
    using System.Drawing;
    
    
    public partial class Form1 : System.Windows.Forms.Form
    {
        
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.ofd = new System.Windows.Forms.OpenFileDialog();
            this.pbImage = new System.Windows.Forms.PictureBox();
            this.btnSelectImage = new System.Windows.Forms.Button();
            this.txtImagePath = new System.Windows.Forms.TextBox();
            this.btnCreateMap = new System.Windows.Forms.Button();
            this.llHelp = new System.Windows.Forms.LinkLabel();
            this.tcDatumGrid = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tcDegrees = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tbDecDegNWLong = new System.Windows.Forms.TextBox();
            this.tbDecDegSELong = new System.Windows.Forms.TextBox();
            this.tbDecDegSELat = new System.Windows.Forms.TextBox();
            this.tbDecDegNWLat = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rbSouth = new System.Windows.Forms.RadioButton();
            this.rbNorth = new System.Windows.Forms.RadioButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label29 = new System.Windows.Forms.Label();
            this.tbDegMinSecSESecLong = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tbDegMinSecSEMinLong = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.tbDegMinSecSEDegLong = new System.Windows.Forms.TextBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label26 = new System.Windows.Forms.Label();
            this.tbDegMinSecSESecLat = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tbDegMinSecSEMinLat = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbDegMinSecSEDegLat = new System.Windows.Forms.TextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWSecLong = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWMinLong = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWDegLong = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWSecLat = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWMinLat = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.tbDegMinSecNWDegLat = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cboDatum = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbENWest = new System.Windows.Forms.TextBox();
            this.tbENSouth = new System.Windows.Forms.TextBox();
            this.tbENEast = new System.Windows.Forms.TextBox();
            this.tbENNorth = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cboGrid = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtZone = new System.Windows.Forms.TextBox();
            this.cbShowImage = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).BeginInit();
            this.tcDatumGrid.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tcDegrees.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbImage
            // 
            this.pbImage.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pbImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage.Location = new System.Drawing.Point(12, 12);
            this.pbImage.Name = "pbImage";
            this.pbImage.Size = new System.Drawing.Size(464, 246);
            this.pbImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbImage.TabIndex = 0;
            this.pbImage.TabStop = false;
            // 
            // btnSelectImage
            // 
            this.btnSelectImage.Location = new System.Drawing.Point(12, 261);
            this.btnSelectImage.Name = "btnSelectImage";
            this.btnSelectImage.Size = new System.Drawing.Size(107, 23);
            this.btnSelectImage.TabIndex = 4;
            this.btnSelectImage.Text = "Select Image";
            this.btnSelectImage.UseVisualStyleBackColor = true;
            this.btnSelectImage.Click += new System.EventHandler(this.btnSelectImage_Click);
            // 
            // txtImagePath
            // 
            this.txtImagePath.Location = new System.Drawing.Point(125, 263);
            this.txtImagePath.Name = "txtImagePath";
            this.txtImagePath.Size = new System.Drawing.Size(351, 20);
            this.txtImagePath.TabIndex = 5;
            // 
            // btnCreateMap
            // 
            this.btnCreateMap.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCreateMap.Location = new System.Drawing.Point(319, 463);
            this.btnCreateMap.Name = "btnCreateMap";
            this.btnCreateMap.Size = new System.Drawing.Size(157, 23);
            this.btnCreateMap.TabIndex = 7;
            this.btnCreateMap.Text = "Create ZenlaTo Map";
            this.btnCreateMap.UseVisualStyleBackColor = true;
            this.btnCreateMap.Click += new System.EventHandler(this.btnCreateMap_Click);
            // 
            // llHelp
            // 
            this.llHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llHelp.AutoSize = true;
            this.llHelp.Location = new System.Drawing.Point(12, 468);
            this.llHelp.Name = "llHelp";
            this.llHelp.Size = new System.Drawing.Size(213, 13);
            this.llHelp.TabIndex = 8;
            this.llHelp.TabStop = true;
            this.llHelp.Text = "http://www.fieldmaps.example/imageconverter";
            this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
            // 
            // tcDatumGrid
            // 
            this.tcDatumGrid.Controls.Add(this.tabPage1);
            this.tcDatumGrid.Controls.Add(this.tabPage2);
            this.tcDatumGrid.Location = new System.Drawing.Point(9, 290);
            this.tcDatumGrid.Name = "tcDatumGrid";
            this.tcDatumGrid.SelectedIndex = 0;
            this.tcDatumGrid.Size = new System.Drawing.Size(467, 157);
            this.tcDatumGrid.TabIndex = 14;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tcDegrees);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.cboDatum);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(459, 131);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Latitude & Longitude";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tcDegrees
            // 
            this.tcDegrees.Controls.Add(this.tabPage3);
            this.tcDegrees.Controls.Add(this.tabPage4);
            this.tcDegrees.Location = new System.Drawing.Point(146, 5);
            this.tcDegrees.Name = "tcDegrees";
            this.tcDegrees.SelectedIndex = 0;
            this.tcDegrees.Size = new System.Drawing.Size(313, 122);
            this.tcDegrees.TabIndex = 19;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tbDecDegNWLong);
            this.tabPage3.Controls.Add(this.tbDecDegSELong);
            this.tabPage3.Controls.Add(this.tbDecDegSELat);
            this.tabPage3.Controls.Add(this.tbDecDegNWLat);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Controls.Add(this.label5);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.label3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(305, 96);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "Decimal Degrees";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tbDecDegNWLong
            // 
            this.tbDecDegNWLong.Location = new System.Drawing.Point(95, 27);
            this.tbDecDegNWLong.Name = "tbDecDegNWLong";
            this.tbDecDegNWLong.Size = new System.Drawing.Size(147, 20);
            this.tbDecDegNWLong.TabIndex = 1;
            this.tbDecDegNWLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // tbDecDegSELong
            // 
            this.tbDecDegSELong.Location = new System.Drawing.Point(95, 72);
            this.tbDecDegSELong.Name = "tbDecDegSELong";
            this.tbDecDegSELong.Size = new System.Drawing.Size(147, 20);
            this.tbDecDegSELong.TabIndex = 3;
            this.tbDecDegSELong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
            // 
            // tbDecDegSELat
            // 
            this.tbDecDegSELat.Location = new System.Drawing.Point(95, 50);
            this.tbDecDegSELat.Name = "tbDecDegSELat";
            this.tbDecDegSELat.Size = new System.Drawing.Size(147, 20);
            this.tbDecDegSELat.TabIndex = 2;
            this.tbDecDegSELat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDecDegNWLat_KeyPress);
            // 
            // tbDecDegNWLat
            // 
            this.tbDecDegNWLat.Location = new System.Drawing.Point(95, 5);
            this.tbDecDegNWLat.Name = "tbDecDegNWLat";
            this.tbDecDegNWLat.Size = new System.Drawing.Size(147, 20);
            this.tbDecDegNWLat.TabIndex = 0;
            this.tbDecDegNWLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDecDegNWLat_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 75);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(89, 13);
            this.label6.TabIndex = 30;
            this.label6.Text = "South East Long:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 29;
            this.label5.Text = "South East Lat:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 28;
            this.label4.Text = "North West Lat:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 27;
            this.label3.Text = "North West Long:";
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Controls.Add(this.panel5);
            this.tabPage4.Controls.Add(this.panel4);
            this.tabPage4.Controls.Add(this.panel3);
            this.tabPage4.Controls.Add(this.panel1);
            this.tabPage4.Controls.Add(this.label16);
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.label18);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(305, 96);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Degrees, Minutes && Seconds";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rbSouth);
            this.panel2.Controls.Add(this.rbNorth);
            this.panel2.Location = new System.Drawing.Point(248, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(54, 88);
            this.panel2.TabIndex = 43;
            // 
            // rbSouth
            // 
            this.rbSouth.AutoSize = true;
            this.rbSouth.Checked = true;
            this.rbSouth.Location = new System.Drawing.Point(4, 27);
            this.rbSouth.Name = "rbSouth";
            this.rbSouth.Size = new System.Drawing.Size(53, 17);
            this.rbSouth.TabIndex = 1;
            this.rbSouth.TabStop = true;
            this.rbSouth.Text = "South";
            this.rbSouth.UseVisualStyleBackColor = true;
            // 
            // rbNorth
            // 
            this.rbNorth.AutoSize = true;
            this.rbNorth.Location = new System.Drawing.Point(4, 4);
            this.rbNorth.Name = "rbNorth";
            this.rbNorth.Size = new System.Drawing.Size(51, 17);
            this.rbNorth.TabIndex = 0;
            this.rbNorth.Text = "North";
            this.rbNorth.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label29);
            this.panel5.Controls.Add(this.tbDegMinSecSESecLong);
            this.panel5.Controls.Add(this.label30);
            this.panel5.Controls.Add(this.tbDegMinSecSEMinLong);
            this.panel5.Controls.Add(this.label31);
            this.panel5.Controls.Add(this.tbDegMinSecSEDegLong);
            this.panel5.Location = new System.Drawing.Point(94, 73);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(152, 22);
            this.panel5.TabIndex = 42;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(139, 4);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(12, 13);
            this.label29.TabIndex = 48;
            this.label29.Text = "\"";
            // 
            // tbDegMinSecSESecLong
            // 
            this.tbDegMinSecSESecLong.Location = new System.Drawing.Point(84, 1);
            this.tbDegMinSecSESecLong.Name = "tbDegMinSecSESecLong";
            this.tbDegMinSecSESecLong.Size = new System.Drawing.Size(52, 20);
            this.tbDegMinSecSESecLong.TabIndex = 2;
            this.tbDegMinSecSESecLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWSecLat_KeyPress);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(73, 4);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(9, 13);
            this.label30.TabIndex = 46;
            this.label30.Text = "\'";
            // 
            // tbDegMinSecSEMinLong
            // 
            this.tbDegMinSecSEMinLong.Location = new System.Drawing.Point(44, 1);
            this.tbDegMinSecSEMinLong.MaxLength = 2;
            this.tbDegMinSecSEMinLong.Name = "tbDegMinSecSEMinLong";
            this.tbDegMinSecSEMinLong.Size = new System.Drawing.Size(27, 20);
            this.tbDegMinSecSEMinLong.TabIndex = 1;
            this.tbDegMinSecSEMinLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(31, 4);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(11, 13);
            this.label31.TabIndex = 44;
            this.label31.Text = "°";
            // 
            // tbDegMinSecSEDegLong
            // 
            this.tbDegMinSecSEDegLong.Location = new System.Drawing.Point(3, 1);
            this.tbDegMinSecSEDegLong.MaxLength = 3;
            this.tbDegMinSecSEDegLong.Name = "tbDegMinSecSEDegLong";
            this.tbDegMinSecSEDegLong.Size = new System.Drawing.Size(28, 20);
            this.tbDegMinSecSEDegLong.TabIndex = 0;
            this.tbDegMinSecSEDegLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label26);
            this.panel4.Controls.Add(this.tbDegMinSecSESecLat);
            this.panel4.Controls.Add(this.label27);
            this.panel4.Controls.Add(this.tbDegMinSecSEMinLat);
            this.panel4.Controls.Add(this.label28);
            this.panel4.Controls.Add(this.tbDegMinSecSEDegLat);
            this.panel4.Location = new System.Drawing.Point(94, 49);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(152, 22);
            this.panel4.TabIndex = 41;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(139, 4);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(12, 13);
            this.label26.TabIndex = 48;
            this.label26.Text = "\"";
            // 
            // tbDegMinSecSESecLat
            // 
            this.tbDegMinSecSESecLat.Location = new System.Drawing.Point(84, 1);
            this.tbDegMinSecSESecLat.Name = "tbDegMinSecSESecLat";
            this.tbDegMinSecSESecLat.Size = new System.Drawing.Size(52, 20);
            this.tbDegMinSecSESecLat.TabIndex = 2;
            this.tbDegMinSecSESecLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWSecLat_KeyPress);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(73, 4);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(9, 13);
            this.label27.TabIndex = 46;
            this.label27.Text = "\'";
            // 
            // tbDegMinSecSEMinLat
            // 
            this.tbDegMinSecSEMinLat.Location = new System.Drawing.Point(44, 1);
            this.tbDegMinSecSEMinLat.MaxLength = 2;
            this.tbDegMinSecSEMinLat.Name = "tbDegMinSecSEMinLat";
            this.tbDegMinSecSEMinLat.Size = new System.Drawing.Size(27, 20);
            this.tbDegMinSecSEMinLat.TabIndex = 1;
            this.tbDegMinSecSEMinLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(31, 4);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(11, 13);
            this.label28.TabIndex = 44;
            this.label28.Text = "°";
            // 
            // tbDegMinSecSEDegLat
            // 
            this.tbDegMinSecSEDegLat.Location = new System.Drawing.Point(3, 1);
            this.tbDegMinSecSEDegLat.MaxLength = 3;
            this.tbDegMinSecSEDegLat.Name = "tbDegMinSecSEDegLat";
            this.tbDegMinSecSEDegLat.Size = new System.Drawing.Size(28, 20);
            this.tbDegMinSecSEDegLat.TabIndex = 0;
            this.tbDegMinSecSEDegLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress_1);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label23);
            this.panel3.Controls.Add(this.tbDegMinSecNWSecLong);
            this.panel3.Controls.Add(this.label24);
            this.panel3.Controls.Add(this.tbDegMinSecNWMinLong);
            this.panel3.Controls.Add(this.label25);
            this.panel3.Controls.Add(this.tbDegMinSecNWDegLong);
            this.panel3.Location = new System.Drawing.Point(94, 26);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(152, 22);
            this.panel3.TabIndex = 40;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(139, 4);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(12, 13);
            this.label23.TabIndex = 48;
            this.label23.Text = "\"";
            // 
            // tbDegMinSecNWSecLong
            // 
            this.tbDegMinSecNWSecLong.Location = new System.Drawing.Point(84, 1);
            this.tbDegMinSecNWSecLong.Name = "tbDegMinSecNWSecLong";
            this.tbDegMinSecNWSecLong.Size = new System.Drawing.Size(52, 20);
            this.tbDegMinSecNWSecLong.TabIndex = 2;
            this.tbDegMinSecNWSecLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWSecLat_KeyPress);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(73, 4);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(9, 13);
            this.label24.TabIndex = 46;
            this.label24.Text = "\'";
            // 
            // tbDegMinSecNWMinLong
            // 
            this.tbDegMinSecNWMinLong.Location = new System.Drawing.Point(44, 1);
            this.tbDegMinSecNWMinLong.MaxLength = 2;
            this.tbDegMinSecNWMinLong.Name = "tbDegMinSecNWMinLong";
            this.tbDegMinSecNWMinLong.Size = new System.Drawing.Size(27, 20);
            this.tbDegMinSecNWMinLong.TabIndex = 1;
            this.tbDegMinSecNWMinLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(31, 4);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(11, 13);
            this.label25.TabIndex = 44;
            this.label25.Text = "°";
            // 
            // tbDegMinSecNWDegLong
            // 
            this.tbDegMinSecNWDegLong.Location = new System.Drawing.Point(3, 1);
            this.tbDegMinSecNWDegLong.MaxLength = 3;
            this.tbDegMinSecNWDegLong.Name = "tbDegMinSecNWDegLong";
            this.tbDegMinSecNWDegLong.Size = new System.Drawing.Size(28, 20);
            this.tbDegMinSecNWDegLong.TabIndex = 0;
            this.tbDegMinSecNWDegLong.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.tbDegMinSecNWSecLat);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.tbDegMinSecNWMinLat);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.tbDegMinSecNWDegLat);
            this.panel1.Location = new System.Drawing.Point(94, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(152, 22);
            this.panel1.TabIndex = 39;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(139, 4);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(12, 13);
            this.label22.TabIndex = 48;
            this.label22.Text = "\"";
            // 
            // tbDegMinSecNWSecLat
            // 
            this.tbDegMinSecNWSecLat.Location = new System.Drawing.Point(84, 1);
            this.tbDegMinSecNWSecLat.Name = "tbDegMinSecNWSecLat";
            this.tbDegMinSecNWSecLat.Size = new System.Drawing.Size(52, 20);
            this.tbDegMinSecNWSecLat.TabIndex = 2;
            this.tbDegMinSecNWSecLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWSecLat_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(73, 4);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(9, 13);
            this.label21.TabIndex = 46;
            this.label21.Text = "\'";
            // 
            // tbDegMinSecNWMinLat
            // 
            this.tbDegMinSecNWMinLat.Location = new System.Drawing.Point(44, 1);
            this.tbDegMinSecNWMinLat.MaxLength = 2;
            this.tbDegMinSecNWMinLat.Name = "tbDegMinSecNWMinLat";
            this.tbDegMinSecNWMinLat.Size = new System.Drawing.Size(27, 20);
            this.tbDegMinSecNWMinLat.TabIndex = 1;
            this.tbDegMinSecNWMinLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(31, 4);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(11, 13);
            this.label20.TabIndex = 44;
            this.label20.Text = "°";
            // 
            // tbDegMinSecNWDegLat
            // 
            this.tbDegMinSecNWDegLat.Location = new System.Drawing.Point(3, 1);
            this.tbDegMinSecNWDegLat.MaxLength = 3;
            this.tbDegMinSecNWDegLat.Name = "tbDegMinSecNWDegLat";
            this.tbDegMinSecNWDegLat.Size = new System.Drawing.Size(28, 20);
            this.tbDegMinSecNWDegLat.TabIndex = 0;
            this.tbDegMinSecNWDegLat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbDegMinSecNWDegLat_KeyPress_1);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(3, 75);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(89, 13);
            this.label16.TabIndex = 38;
            this.label16.Text = "South East Long:";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(12, 53);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(80, 13);
            this.label17.TabIndex = 37;
            this.label17.Text = "South East Lat:";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(10, 8);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(82, 13);
            this.label18.TabIndex = 36;
            this.label18.Text = "North West Lat:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(1, 30);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(91, 13);
            this.label19.TabIndex = 35;
            this.label19.Text = "North West Long:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 18;
            this.label1.Text = "Datum:";
            // 
            // cboDatum
            // 
            this.cboDatum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDatum.FormattingEnabled = true;
            this.cboDatum.Location = new System.Drawing.Point(19, 25);
            this.cboDatum.Name = "cboDatum";
            this.cboDatum.Size = new System.Drawing.Size(121, 21);
            this.cboDatum.TabIndex = 17;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbENWest);
            this.tabPage2.Controls.Add(this.tbENSouth);
            this.tabPage2.Controls.Add(this.tbENEast);
            this.tabPage2.Controls.Add(this.tbENNorth);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.label12);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.cboGrid);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.txtZone);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(459, 131);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Easting & Northing";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tbENWest
            // 
            this.tbENWest.Location = new System.Drawing.Point(289, 89);
            this.tbENWest.Name = "tbENWest";
            this.tbENWest.Size = new System.Drawing.Size(114, 20);
            this.tbENWest.TabIndex = 7;
            this.tbENWest.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbENNorth_KeyPress);
            // 
            // tbENSouth
            // 
            this.tbENSouth.Location = new System.Drawing.Point(289, 66);
            this.tbENSouth.Name = "tbENSouth";
            this.tbENSouth.Size = new System.Drawing.Size(114, 20);
            this.tbENSouth.TabIndex = 6;
            this.tbENSouth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbENNorth_KeyPress);
            // 
            // tbENEast
            // 
            this.tbENEast.Location = new System.Drawing.Point(289, 42);
            this.tbENEast.Name = "tbENEast";
            this.tbENEast.Size = new System.Drawing.Size(114, 20);
            this.tbENEast.TabIndex = 5;
            this.tbENEast.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbENNorth_KeyPress);
            // 
            // tbENNorth
            // 
            this.tbENNorth.Location = new System.Drawing.Point(289, 18);
            this.tbENNorth.Name = "tbENNorth";
            this.tbENNorth.Size = new System.Drawing.Size(114, 20);
            this.tbENNorth.TabIndex = 4;
            this.tbENNorth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbENNorth_KeyPress);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(410, 92);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(15, 13);
            this.label15.TabIndex = 37;
            this.label15.Text = "m";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(410, 69);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(15, 13);
            this.label14.TabIndex = 36;
            this.label14.Text = "m";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(410, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(15, 13);
            this.label13.TabIndex = 35;
            this.label13.Text = "m";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(410, 21);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(15, 13);
            this.label12.TabIndex = 34;
            this.label12.Text = "m";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(248, 92);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 13);
            this.label8.TabIndex = 30;
            this.label8.Text = "West:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(245, 69);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(38, 13);
            this.label9.TabIndex = 29;
            this.label9.Text = "South:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(247, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(36, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "North:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(252, 45);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(31, 13);
            this.label11.TabIndex = 27;
            this.label11.Text = "East:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 13);
            this.label7.TabIndex = 20;
            this.label7.Text = "Grid:";
            // 
            // cboGrid
            // 
            this.cboGrid.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGrid.FormattingEnabled = true;
            this.cboGrid.Location = new System.Drawing.Point(19, 25);
            this.cboGrid.Name = "cboGrid";
            this.cboGrid.Size = new System.Drawing.Size(199, 21);
            this.cboGrid.TabIndex = 19;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Zone:";
            // 
            // txtZone
            // 
            this.txtZone.Location = new System.Drawing.Point(57, 52);
            this.txtZone.MaxLength = 2;
            this.txtZone.Name = "txtZone";
            this.txtZone.Size = new System.Drawing.Size(40, 20);
            this.txtZone.TabIndex = 0;
            this.txtZone.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cbShowImage
            // 
            this.cbShowImage.AutoSize = true;
            this.cbShowImage.Checked = true;
            this.cbShowImage.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbShowImage.Location = new System.Drawing.Point(241, 290);
            this.cbShowImage.Name = "cbShowImage";
            this.cbShowImage.Size = new System.Drawing.Size(219, 17);
            this.cbShowImage.TabIndex = 21;
            this.cbShowImage.Text = "Show Image (turn off if memory problems)";
            this.cbShowImage.UseVisualStyleBackColor = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(485, 501);
            this.Controls.Add(this.cbShowImage);
            this.Controls.Add(this.tcDatumGrid);
            this.Controls.Add(this.llHelp);
            this.Controls.Add(this.btnCreateMap);
            this.Controls.Add(this.txtImagePath);
            this.Controls.Add(this.btnSelectImage);
            this.Controls.Add(this.pbImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "ZenlaTo Image Converter 1.0.3";
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbImage)).EndInit();
            this.tcDatumGrid.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tcDegrees.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        
        private OpenFileDialog ofd;
        
        private PictureBox pbImage;
        
        private Button btnSelectImage;
        
        private TextBox txtImagePath;
        
        private Button btnCreateMap;
        
        private LinkLabel llHelp;
        
        private TabControl tcDatumGrid;
        
        private TabPage tabPage1;
        
        private TabPage tabPage2;
        
        private Label label2;
        
        private TextBox txtZone;
        
        private Label label1;
        
        private ComboBox cboDatum;
        
        private Label label7;
        
        private ComboBox cboGrid;
        
        private Label label8;
        
        private Label label9;
        
        private Label label10;
        
        private Label label11;
        
        private Label label12;
        
        private Label label15;
        
        private Label label14;
        
        private Label label13;
        
        private TextBox tbENEast;
        
        private TextBox tbENNorth;
        
        private TextBox tbENWest;
        
        private TextBox tbENSouth;
        
        private TabControl tcDegrees;
        
        private TabPage tabPage3;
        
        private Label label6;
        
        private Label label5;
        
        private Label label4;
        
        private Label label3;
        
        private TabPage tabPage4;
        
        private TextBox tbDecDegNWLong;
        
        private TextBox tbDecDegSELong;
        
        private TextBox tbDecDegSELat;
        
        private TextBox tbDecDegNWLat;
        
        private Label label16;
        
        private Label label17;
        
        private Label label18;
        
        private Label label19;
        
        private Panel panel1;
        
        private Label label21;
        
        private TextBox tbDegMinSecNWMinLat;
        
        private Label label20;
        
        private TextBox tbDegMinSecNWDegLat;
        
        private Label label22;
        
        private TextBox tbDegMinSecNWSecLat;
        
        private Panel panel5;
        
        private Label label29;
        
        private TextBox tbDegMinSecSESecLong;
        
        private Label label30;
        
        private TextBox tbDegMinSecSEMinLong;
        
        private Label label31;
        
        private TextBox tbDegMinSecSEDegLong;
        
        private Panel panel4;
        
        private Label label26;
        
        private TextBox tbDegMinSecSESecLat;
        
        private Label label27;
        
        private TextBox tbDegMinSecSEMinLat;
        
        private Label label28;
        
        private TextBox tbDegMinSecSEDegLat;
        
        private Panel panel3;
        
        private Label label23;
        
        private TextBox tbDegMinSecNWSecLong;
        
        private Label label24;
        
        private TextBox tbDegMinSecNWMinLong;
        
        private Label label25;
        
        private TextBox tbDegMinSecNWDegLong;
        
        private Panel panel2;
        
        private RadioButton rbSouth;
        
        private RadioButton rbNorth;
        
        private CheckBox cbShowImage;
    }
}
