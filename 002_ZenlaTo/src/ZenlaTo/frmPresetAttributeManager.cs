/*
 * Lets the user edit preset attributes and the ordered list of values for each one. Values are
 * edited only in the values list box, and SaveAttributeValues copies them back into the shared
 * PresetAttributes collection. That copy happens before the attribute selection changes, before an
 * attribute is added, and on closing, where XMLPresetAttributes.Save then persists the collection.
 * _SelectedAttributeIndex records which attribute the shown values belong to, because by the time
 * SelectedIndexChanged runs the list box selection has already moved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ZenlaTo.Lib;

namespace ZenlaTo
{
    public class frmPresetAttributeManager : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private NORSALIO.ColorButton.ColorButton btnValueAdd;
        private NORSALIO.ColorButton.ColorButton btnValueRemove;
        private System.Windows.Forms.ListBox lbAttributes;
        private System.Windows.Forms.ListBox lbAttributeValues;
        private NORSALIO.ColorButton.ColorButton btnValueUp;
        private NORSALIO.ColorButton.ColorButton btnValueDown;
        private NORSALIO.ColorButton.ColorButton btnAttributeAdd;
        private NORSALIO.ColorButton.ColorButton btnAttributeRemove;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblAtrributeType;
        private System.Windows.Forms.Label lblAtrributeLength;
        private System.Windows.Forms.Label lblAtrributePrecision;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPresetAttributeManager));
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnValueAdd = new NORSALIO.ColorButton.ColorButton();
            this.btnValueRemove = new NORSALIO.ColorButton.ColorButton();
            this.lbAttributes = new System.Windows.Forms.ListBox();
            this.lbAttributeValues = new System.Windows.Forms.ListBox();
            this.btnValueUp = new NORSALIO.ColorButton.ColorButton();
            this.btnValueDown = new NORSALIO.ColorButton.ColorButton();
            this.btnAttributeAdd = new NORSALIO.ColorButton.ColorButton();
            this.btnAttributeRemove = new NORSALIO.ColorButton.ColorButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lblAtrributeType = new System.Windows.Forms.Label();
            this.lblAtrributeLength = new System.Windows.Forms.Label();
            this.lblAtrributePrecision = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 2);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 15);
            this.label2.Text = "Attributes:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(4, 106);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 15);
            this.label1.Text = "Values:";
            // 
            // btnValueAdd
            // 
            this.btnValueAdd.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnValueAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValueAdd.BackColor = System.Drawing.Color.LightBlue;
            this.btnValueAdd.BackDownColor = System.Drawing.Color.White;
            this.btnValueAdd.DrawGradient = true;
            this.btnValueAdd.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnValueAdd.ForeDownColor = System.Drawing.Color.Black;
            this.btnValueAdd.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnValueAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnValueAdd.Icon")));
            this.btnValueAdd.IconMargin = 3;
            this.btnValueAdd.IconShift = true;
            this.btnValueAdd.ImageDown = null;
            this.btnValueAdd.ImageUp = null;
            this.btnValueAdd.Location = new System.Drawing.Point(215, 179);
            this.btnValueAdd.Name = "btnValueAdd";
            this.btnValueAdd.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnValueAdd.Size = new System.Drawing.Size(22, 22);
            this.btnValueAdd.TabIndex = 35;
            this.btnValueAdd.TextShift = true;
            this.btnValueAdd.TransparentIcon = true;
            this.btnValueAdd.TransparentImage = true;
            this.btnValueAdd.Click += new System.EventHandler(this.btnValueAdd_Click);
            // 
            // btnValueRemove
            // 
            this.btnValueRemove.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnValueRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValueRemove.BackColor = System.Drawing.Color.LightBlue;
            this.btnValueRemove.BackDownColor = System.Drawing.Color.White;
            this.btnValueRemove.DrawGradient = true;
            this.btnValueRemove.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnValueRemove.ForeDownColor = System.Drawing.Color.Black;
            this.btnValueRemove.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnValueRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnValueRemove.Icon")));
            this.btnValueRemove.IconMargin = 3;
            this.btnValueRemove.IconShift = true;
            this.btnValueRemove.ImageDown = null;
            this.btnValueRemove.ImageUp = null;
            this.btnValueRemove.Location = new System.Drawing.Point(215, 207);
            this.btnValueRemove.Name = "btnValueRemove";
            this.btnValueRemove.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnValueRemove.Size = new System.Drawing.Size(22, 22);
            this.btnValueRemove.TabIndex = 34;
            this.btnValueRemove.TextShift = true;
            this.btnValueRemove.TransparentIcon = true;
            this.btnValueRemove.TransparentImage = true;
            this.btnValueRemove.Click += new System.EventHandler(this.btnValueRemove_Click);
            // 
            // lbAttributes
            // 
            this.lbAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAttributes.Location = new System.Drawing.Point(4, 18);
            this.lbAttributes.Name = "lbAttributes";
            this.lbAttributes.Size = new System.Drawing.Size(205, 58);
            this.lbAttributes.TabIndex = 33;
            this.lbAttributes.SelectedIndexChanged += new System.EventHandler(this.lbAttributes_SelectedIndexChanged);
            // 
            // lbAttributeValues
            // 
            this.lbAttributeValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lbAttributeValues.Location = new System.Drawing.Point(4, 122);
            this.lbAttributeValues.Name = "lbAttributeValues";
            this.lbAttributeValues.Size = new System.Drawing.Size(205, 142);
            this.lbAttributeValues.TabIndex = 32;
            // 
            // btnValueUp
            // 
            this.btnValueUp.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnValueUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValueUp.BackColor = System.Drawing.Color.LightBlue;
            this.btnValueUp.BackDownColor = System.Drawing.Color.White;
            this.btnValueUp.DrawGradient = true;
            this.btnValueUp.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnValueUp.ForeDownColor = System.Drawing.Color.Black;
            this.btnValueUp.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnValueUp.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnValueUp.Icon")));
            this.btnValueUp.IconMargin = 3;
            this.btnValueUp.IconShift = true;
            this.btnValueUp.ImageDown = null;
            this.btnValueUp.ImageUp = null;
            this.btnValueUp.Location = new System.Drawing.Point(215, 123);
            this.btnValueUp.Name = "btnValueUp";
            this.btnValueUp.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnValueUp.Size = new System.Drawing.Size(22, 22);
            this.btnValueUp.TabIndex = 31;
            this.btnValueUp.TextShift = true;
            this.btnValueUp.TransparentIcon = true;
            this.btnValueUp.TransparentImage = true;
            this.btnValueUp.Click += new System.EventHandler(this.btnValueUp_Click);
            // 
            // btnValueDown
            // 
            this.btnValueDown.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnValueDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnValueDown.BackColor = System.Drawing.Color.LightBlue;
            this.btnValueDown.BackDownColor = System.Drawing.Color.White;
            this.btnValueDown.DrawGradient = true;
            this.btnValueDown.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnValueDown.ForeDownColor = System.Drawing.Color.Black;
            this.btnValueDown.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnValueDown.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnValueDown.Icon")));
            this.btnValueDown.IconMargin = 3;
            this.btnValueDown.IconShift = true;
            this.btnValueDown.ImageDown = null;
            this.btnValueDown.ImageUp = null;
            this.btnValueDown.Location = new System.Drawing.Point(215, 151);
            this.btnValueDown.Name = "btnValueDown";
            this.btnValueDown.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnValueDown.Size = new System.Drawing.Size(22, 22);
            this.btnValueDown.TabIndex = 30;
            this.btnValueDown.TextShift = true;
            this.btnValueDown.TransparentIcon = true;
            this.btnValueDown.TransparentImage = true;
            this.btnValueDown.Click += new System.EventHandler(this.btnValueDown_Click);
            // 
            // btnAttributeAdd
            // 
            this.btnAttributeAdd.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnAttributeAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeAdd.BackColor = System.Drawing.Color.LightBlue;
            this.btnAttributeAdd.BackDownColor = System.Drawing.Color.White;
            this.btnAttributeAdd.DrawGradient = true;
            this.btnAttributeAdd.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAttributeAdd.ForeDownColor = System.Drawing.Color.Black;
            this.btnAttributeAdd.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnAttributeAdd.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAttributeAdd.Icon")));
            this.btnAttributeAdd.IconMargin = 3;
            this.btnAttributeAdd.IconShift = true;
            this.btnAttributeAdd.ImageDown = null;
            this.btnAttributeAdd.ImageUp = null;
            this.btnAttributeAdd.Location = new System.Drawing.Point(215, 20);
            this.btnAttributeAdd.Name = "btnAttributeAdd";
            this.btnAttributeAdd.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnAttributeAdd.Size = new System.Drawing.Size(22, 22);
            this.btnAttributeAdd.TabIndex = 29;
            this.btnAttributeAdd.TextShift = true;
            this.btnAttributeAdd.TransparentIcon = true;
            this.btnAttributeAdd.TransparentImage = true;
            this.btnAttributeAdd.Click += new System.EventHandler(this.btnAttributeAdd_Click);
            // 
            // btnAttributeRemove
            // 
            this.btnAttributeRemove.Align = NORSALIO.ColorButton.ButtonAlign.Center;
            this.btnAttributeRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAttributeRemove.BackColor = System.Drawing.Color.LightBlue;
            this.btnAttributeRemove.BackDownColor = System.Drawing.Color.White;
            this.btnAttributeRemove.DrawGradient = true;
            this.btnAttributeRemove.ForeColorDisabled = System.Drawing.Color.Gray;
            this.btnAttributeRemove.ForeDownColor = System.Drawing.Color.Black;
            this.btnAttributeRemove.GradientDirection = NORSALIO.ColorButton.Direction.Horizontal;
            this.btnAttributeRemove.Icon = ((System.Drawing.Bitmap)(resources.GetObject("btnAttributeRemove.Icon")));
            this.btnAttributeRemove.IconMargin = 3;
            this.btnAttributeRemove.IconShift = true;
            this.btnAttributeRemove.ImageDown = null;
            this.btnAttributeRemove.ImageUp = null;
            this.btnAttributeRemove.Location = new System.Drawing.Point(215, 48);
            this.btnAttributeRemove.Name = "btnAttributeRemove";
            this.btnAttributeRemove.Shape = NORSALIO.ColorButton.ButtonShape.Rectangle;
            this.btnAttributeRemove.Size = new System.Drawing.Size(22, 22);
            this.btnAttributeRemove.TabIndex = 28;
            this.btnAttributeRemove.TextShift = true;
            this.btnAttributeRemove.TransparentIcon = true;
            this.btnAttributeRemove.TransparentImage = true;
            this.btnAttributeRemove.Click += new System.EventHandler(this.btnAttributeRemove_Click);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 15);
            this.label3.Text = "Type:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(59, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(47, 15);
            this.label4.Text = "Length:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(139, 82);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(58, 15);
            this.label5.Text = "Precision:";
            // 
            // lblAtrributeType
            // 
            this.lblAtrributeType.Location = new System.Drawing.Point(36, 82);
            this.lblAtrributeType.Name = "lblAtrributeType";
            this.lblAtrributeType.Size = new System.Drawing.Size(20, 15);
            this.lblAtrributeType.Text = "C";
            // 
            // lblAtrributeLength
            // 
            this.lblAtrributeLength.Location = new System.Drawing.Point(103, 82);
            this.lblAtrributeLength.Name = "lblAtrributeLength";
            this.lblAtrributeLength.Size = new System.Drawing.Size(29, 15);
            this.lblAtrributeLength.Text = "254";
            // 
            // lblAtrributePrecision
            // 
            this.lblAtrributePrecision.Location = new System.Drawing.Point(194, 82);
            this.lblAtrributePrecision.Name = "lblAtrributePrecision";
            this.lblAtrributePrecision.Size = new System.Drawing.Size(20, 15);
            this.lblAtrributePrecision.Text = "0";
            // 
            // frmPresetAttributeManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.lblAtrributePrecision);
            this.Controls.Add(this.lblAtrributeLength);
            this.Controls.Add(this.lblAtrributeType);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnValueAdd);
            this.Controls.Add(this.btnValueRemove);
            this.Controls.Add(this.lbAttributes);
            this.Controls.Add(this.lbAttributeValues);
            this.Controls.Add(this.btnValueUp);
            this.Controls.Add(this.btnValueDown);
            this.Controls.Add(this.btnAttributeAdd);
            this.Controls.Add(this.btnAttributeRemove);
            this.Menu = this.mainMenu1;
            this.Name = "frmPresetAttributeManager";
            this.Text = "Preset Attributes";
            this.Load += new System.EventHandler(this.frmPresetAttributeManager_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmPresetAttributeManager_Closing);
            this.ResumeLayout(false);
        }

        private PresetAttributes _Attributes;
        private XMLSettings _Settings;
        /// <summary>
        /// Set while attributes are removed and reloaded. Clearing and reselecting the list fires
        /// SelectedIndexChanged, which would otherwise save the shown values of the removed
        /// attribute onto whichever attribute now sits at the old index.
        /// </summary>
        private bool _lbAttributes_SelectedIndexChangedSuspended;
        /// <summary>
        /// Index of the attribute whose values lbAttributeValues currently holds, or -1 for none.
        /// SaveAttributeValues writes to this index, not to the list box's current selection.
        /// </summary>
        private int _SelectedAttributeIndex = -1;
        public frmPresetAttributeManager()
        {
            this.InitializeComponent();
            _Settings = XMLSettings.GetInstance();
            _Attributes = PresetAttributes.GetInstance();
        }
        /// <summary>
        /// Adds the value to the list box only; it reaches the attribute when SaveAttributeValues
        /// runs. A blank or all-space entry is ignored.
        /// </summary>
        private void btnValueAdd_Click(object sender, EventArgs e)
        {
            frmTextInputDialog dlg = new frmTextInputDialog();
            dlg.Title = "New Attribute Value:";
            dlg.Name = "";
            if (dlg.ShowDialog() == DialogResult.Cancel || dlg.Name.Trim().Length == 0) return;
            this.lbAttributeValues.Items.Add(dlg.Name);
        }
        private void btnAttributeRemove_Click(object sender, EventArgs e)
        {
            if (this.lbAttributes.SelectedItem == null)
                return;
            if (MessageBox.Show("Delete preset attribute:\n" + this.lbAttributes.SelectedItem.ToString(), this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                return;
            _lbAttributes_SelectedIndexChangedSuspended = true;
            // Removes by list position, which matches the collection's order because
            // LoadAttributes fills the list in collection order.
            _Attributes.RemoveAt(lbAttributes.SelectedIndex);
            LoadAttributes();
            _lbAttributes_SelectedIndexChangedSuspended = false;
            // The type, length and precision labels follow the selection that LoadAttributes left.
            lbAttributes_SelectedIndexChanged(this, EventArgs.Empty);
        }
        /// <summary>
        /// Rebuilds both lists from the collection, selects the first attribute and shows its
        /// values. An empty collection leaves no selection and index -1.
        /// </summary>
        private void LoadAttributes()
        {
            this.lbAttributes.Items.Clear();
            this.lbAttributeValues.Items.Clear();
            if (_Attributes.Count == 0)
            {
                _SelectedAttributeIndex = -1;
                lbAttributes.SelectedIndex = -1;
                return;
            }
            for (int i = 0; i < _Attributes.Count; i++)
                this.lbAttributes.Items.Add(_Attributes[i].Name);
            // The index is set after the selection so that it names the attribute whose values
            // LoadAttributeValues is about to load.
            lbAttributes.SelectedIndex = 0;
            _SelectedAttributeIndex = 0;
            LoadAttributeValues();
        }
        /// <summary>
        /// Fills the value list from the attribute selected in lbAttributes. With no selection the
        /// list stays empty.
        /// </summary>
        private void LoadAttributeValues()
        {
            lbAttributeValues.Items.Clear();
            if (lbAttributes.SelectedItem == null) return;
            for (int i = 0; i < _Attributes[lbAttributes.SelectedIndex].Count; i++)
                lbAttributeValues.Items.Add(_Attributes[lbAttributes.SelectedIndex][i].Value);
        }
        private void btnAttributeAdd_Click(object sender, EventArgs e)
        {
            frmTextInputDialog dlg = new frmTextInputDialog();
            dlg.Title = "New Preset Attribute Name:";
            dlg.Name = "";
            // Only the blank check trims the name; the name is stored exactly as typed.
            if (dlg.ShowDialog() == DialogResult.Cancel || dlg.Name.Trim() == "") return;
            // The shown values are saved first because the value list is cleared below. They are
            // kept even if the duplicate check then rejects the name.
            SaveAttributeValues();
            for (int i = 0; i < _Attributes.Count; i++)
            {
                // The duplicate check is an exact, case-sensitive string comparison.
                if (dlg.Name == _Attributes[i].Name)
                {
                    MessageBox.Show("Attribute already exists.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            this.lbAttributeValues.SuspendLayout();
            this.lbAttributes.SuspendLayout();
            // New attributes start as type 'C' with length 50 and precision 0.
            _Attributes.Add(new PresetAttribute(dlg.Name, 'C', 50, 0));
            this.lbAttributes.Items.Clear();
            this.lbAttributeValues.Items.Clear();
            for (int i = 0; i < _Attributes.Count; i++)
                this.lbAttributes.Items.Add(_Attributes[i].Name);
            for (int i = 0; i < this.lbAttributes.Items.Count; i++)
            {
                if (this.lbAttributes.Items[i].ToString().Equals(dlg.Name))
                {
                    // The index is set before the selection. The handler that the selection fires
                    // then saves the cleared value list onto the new, still empty attribute rather
                    // than onto the previously shown one.
                    _SelectedAttributeIndex = i;
                    lbAttributes.SelectedIndex = i;
                    break;
                }
            }
            this.lbAttributeValues.ResumeLayout();
            this.lbAttributes.ResumeLayout();
        }
        /// <summary>
        /// Replaces every value of the tracked attribute with the list box contents, in list order.
        /// It does nothing when there are no attributes or none is tracked.
        /// </summary>
        private void SaveAttributeValues()
        {
            if (_Attributes.Count == 0 || _SelectedAttributeIndex == -1)
                return;
            _Attributes[_SelectedAttributeIndex].Clear();
            for (int i = 0; i < this.lbAttributeValues.Items.Count; i++)
                _Attributes[_SelectedAttributeIndex].Add(new PresetAttributeValue(this.lbAttributeValues.Items[i].ToString()));
        }
        /// <summary>
        /// Moves the selected value up one place by removing it and reinserting it, then keeps it
        /// selected. For [a,b,c] with b selected, the result is [b,a,c] with index 0 selected. The
        /// top item does not move.
        /// </summary>
        private void btnValueUp_Click(object sender, EventArgs e)
        {
            if (this.lbAttributeValues.SelectedItem == null) return;
            int indx = this.lbAttributeValues.SelectedIndex;
            object item = this.lbAttributeValues.SelectedItem;
            if (indx - 1 >= 0)
            {
                this.lbAttributeValues.SuspendLayout();
                this.lbAttributeValues.Items.RemoveAt(indx);
                this.lbAttributeValues.Items.Insert(indx - 1, item);
                this.lbAttributeValues.SelectedIndex = indx - 1;
                this.lbAttributeValues.ResumeLayout();
            }
        }
        private void btnValueDown_Click(object sender, EventArgs e)
        {
            if (this.lbAttributeValues.SelectedItem == null) return;
            int indx = this.lbAttributeValues.SelectedIndex;
            object item = this.lbAttributeValues.SelectedItem;
            // The last item fails this check and stays where it is.
            if (this.lbAttributeValues.Items.Count > indx + 1)
            {
                this.lbAttributeValues.SuspendLayout();
                this.lbAttributeValues.Items.RemoveAt(indx);
                this.lbAttributeValues.Items.Insert(indx + 1, item);
                this.lbAttributeValues.SelectedIndex = indx + 1;
                this.lbAttributeValues.ResumeLayout();
            }
        }
        private void frmPresetAttributeManager_Load(object sender, EventArgs e)
        {
            LoadAttributes();
        }
        private void frmPresetAttributeManager_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The shown values must reach the collection before it is saved, or edits to the
            // current attribute would be lost.
            SaveAttributeValues();
            XMLPresetAttributes.Save();
        }
        private void lbAttributes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbAttributes_SelectedIndexChangedSuspended)
                return;
            // The order matters here. The values are saved under the old index, the new
            // attribute's values are loaded, and only then does the index move to the new
            // selection.
            SaveAttributeValues();
            LoadAttributeValues();
            _SelectedAttributeIndex = this.lbAttributes.SelectedIndex;
            // With no selection (the list cleared or emptied) there is no attribute to show.
            if (_SelectedAttributeIndex == -1)
            {
                this.lblAtrributeLength.Text = this.lblAtrributeType.Text = this.lblAtrributePrecision.Text = "";
                return;
            }
            // Shows the stored type, length and precision of the newly selected attribute.
            this.lblAtrributeLength.Text = _Attributes[this.lbAttributes.SelectedIndex].Length.ToString();
            this.lblAtrributeType.Text = _Attributes[this.lbAttributes.SelectedIndex].Type.ToString();
            this.lblAtrributePrecision.Text = _Attributes[this.lbAttributes.SelectedIndex].Precision.ToString();
        }
        private void btnValueRemove_Click(object sender, EventArgs e)
        {
            if (this.lbAttributeValues.SelectedItem == null) return;
            // Removes the value from the list box only; the attribute is updated on the next
            // SaveAttributeValues.
            this.lbAttributeValues.Items.RemoveAt(lbAttributeValues.SelectedIndex);
        }
    }
}
