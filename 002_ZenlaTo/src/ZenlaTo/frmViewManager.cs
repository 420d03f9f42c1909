/*
 * Edits the shared views and their layer lists. The list box lbLayers is a working copy of one
 * view's layers. SaveLayers writes it back into the view at _SelectedViewIndex, and LoadLayers
 * refills it from the view selected in lbViews. A view change must save before it loads, so edits
 * reach the view that was shown. Closing the form saves the shown layers and then stores every
 * view through XMLViews.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ZenlaTo.Lib;
using ZenlaTo;

namespace ZenlaTo
{
    public partial class frmViewManager : Form
    {
        /// <summary>
        /// Index of the view whose layers lbLayers now holds, or -1 for none. It trails
        /// lbViews.SelectedIndex inside the change handler, which is why it can be saved to.
        /// </summary>
        private int _SelectedViewIndex = -1;
        
        private XMLSettings _Settings;
        private Views _Views;

        /// <summary>
        /// Set only while a view is being removed, so the change events raised by rebuilding
        /// lbViews do not save layers into shifted indexes.
        /// </summary>
        private bool _lbViews_SelectedIndexChangedSuspended = false;

        public frmViewManager()
        {
            InitializeComponent();

            _Settings = XMLSettings.GetInstance();
            _Views = Views.GetInstance();
        }

        private void frmViewManager_Load(object sender, EventArgs e)
        {
            AppLog.WriteLine("=============");
            AppLog.WriteLine("Load View Manager");

            LoadViews();
        }
        
        private void btnLayerAdd_Click(object sender, EventArgs e)
        {
            if (lbViews.SelectedItem == null)
            {
                MessageBox.Show("Please select a view.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                return;
            }

            frmSelectLayers frmSelectLayer = new frmSelectLayers();
            frmSelectLayer.Title = "Layer Manager";
            frmSelectLayer.expLayers.DefaultPath = _Settings.MapsPath;
            frmSelectLayer.expLayers.ShowFiles = true;
            frmSelectLayer.expLayers.Filter = "*.shp;*.kml";
            frmSelectLayer.expLayers.MultiSelect = true;
            frmSelectLayer.expLayers.InitializeDirectoryTree();
            frmSelectLayer.ShowDialog();

            // A cancelled or empty selection adds nothing.
            if (frmSelectLayer.expLayers.FileNames.Count == 0) 
                return;

            foreach (string strFileName in frmSelectLayer.expLayers.FileNames)
            {
                // Each file name is assumed to start with MapsPath. With a MapsPath of length 6,
                // "\Maps\a.shp" is stored as "a.shp".
                lbLayers.Items.Add(strFileName.Remove(0, _Settings.MapsPath.Length));
            }

            // Save Layers in Memory will occure when selecting the list box
        }
        private void btnLayerUp_Click(object sender, EventArgs e)
        {
            if (lbLayers.SelectedItem == null)
                return;
            
            int intIndex = lbLayers.SelectedIndex;
            object objItem = lbLayers.SelectedItem;
            // The top item stays put. Selecting index 2 moves that item to 1 and keeps it
            // selected.
            if (intIndex - 1 >= 0)
            {
                lbLayers.SuspendLayout();
                lbLayers.Items.RemoveAt(intIndex);
                lbLayers.Items.Insert(intIndex - 1, objItem);
                lbLayers.SelectedIndex = intIndex - 1;
                lbLayers.ResumeLayout();
            }
        }
        private void btnLayerDown_Click(object sender, EventArgs e)
        {
            if (lbLayers.SelectedItem == null)
                return;

            int intIndex = lbLayers.SelectedIndex;
            object objItem = lbLayers.SelectedItem;
            // The last item, at Count - 1, stays put, because Count is not greater than its index
            // + 1.
            if (lbLayers.Items.Count > intIndex + 1)
            {
                lbLayers.SuspendLayout();
                lbLayers.Items.RemoveAt(intIndex);
                lbLayers.Items.Insert(intIndex + 1, objItem);
                lbLayers.SelectedIndex = intIndex + 1;
                lbLayers.ResumeLayout();
            }
        }
        private void btnLayerRemove_Click(object sender, EventArgs e)
        {
            if (lbLayers.SelectedItem == null)
                return;

            lbLayers.Items.RemoveAt(lbLayers.SelectedIndex);
        }

        private void lbViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_lbViews_SelectedIndexChangedSuspended)
                return;

            // The order matters: SaveLayers uses the old index, LoadLayers uses the new selection,
            // and only then is the new index recorded.
            SaveLayers();
            LoadLayers();
            _SelectedViewIndex = lbViews.SelectedIndex;
        }

        private void SaveLayers()
        {
            AppLog.WriteLine("=======================");
            AppLog.WriteLine("Save Layers");
            AppLog.WriteLine("View Count: " + _Views.Count);
            AppLog.WriteLine("Selected View: " + _SelectedViewIndex);

            //if the results of Views are zero, don't save because
            // _View has been cleared and all we are doing is adding
            // layers causing _View[i] to break
            if (_Views.Count == 0 || _SelectedViewIndex == -1)
                return;

            // The view is rebuilt in list-box order, so the order in the box is the stored layer
            // order.
            _Views[_SelectedViewIndex].Clear();
            AppLog.WriteLine("Layer Count: " + lbLayers.Items.Count);
            for (int i = 0; i < lbLayers.Items.Count; i++)
                _Views[_SelectedViewIndex].Add(new Layer(lbLayers.Items[i].ToString()));
        }
        private void LoadLayers()
        {
            // Load Layers from Memory into the Layers List Box
            lbLayers.Items.Clear();
            // The box is already cleared, so with no selected view it stays empty.
            if (lbViews.SelectedItem == null)
                return;

            AppLog.WriteLine("====================");
            AppLog.WriteLine("Load Layers");
            AppLog.WriteLine("layer count: " + _Views[lbViews.SelectedIndex].Count);
            for (int i = 0; i < _Views[lbViews.SelectedIndex].Count; i++)
            {
                AppLog.WriteLine("Layer Path: " + _Views[lbViews.SelectedIndex][i].Path);
                lbLayers.Items.Add(_Views[lbViews.SelectedIndex][i].Path);
            }
        }
        
        private void frmViewManager_Closing(object sender, CancelEventArgs e)
        {
            AppLog.WriteLine("======================");
            AppLog.WriteLine("Closing View Manager");
            AppLog.WriteLine("Memory Views Count: " + _Views.Count);

            // Edits to the shown view are saved first, so they reach the file written next.
            SaveLayers();
            XMLViews.Save();
            return;
        }

        private void btnViewAdd_Click(object sender, EventArgs e)
        {
            frmTextInputDialog frmTextInput = new frmTextInputDialog();
            frmTextInput.Title = "New View";
            frmTextInput.Name = "New View";
            // A cancel or an all-blank name adds nothing. The duplicate check below compares the
            // untrimmed name case-sensitively.
            if (frmTextInput.ShowDialog() == DialogResult.Cancel || frmTextInput.Name.Trim() == "")
                return;

            // Saved before the lists are rebuilt, because the clear below would discard the shown
            // view's edits.
            SaveLayers();

            for (int i = 0; i < _Views.Count; i++)
            {
                if (frmTextInput.Name == _Views[i].Name)
                {
                    MessageBox.Show("View already exists.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            lbLayers.SuspendLayout();
            lbViews.SuspendLayout();

            _Views.Add(new ZenlaTo.Lib.View(frmTextInput.Name));

            lbViews.Items.Clear();
            lbLayers.Items.Clear();

            for (int i = 0; i < _Views.Count; i++)
                lbViews.Items.Add(_Views[i].Name);

            for (int i = 0; i < lbViews.Items.Count; i++)
            {
                if (lbViews.Items[i].ToString().Equals(frmTextInput.Name))
                {
                    // Set before SelectedIndex so the change event it raises saves the cleared,
                    // empty box into the new view, which is already empty, and then loads it.
                    _SelectedViewIndex = i;
                    lbViews.SelectedIndex = i;
                    break;
                }
            }

            lbLayers.ResumeLayout();
            lbViews.ResumeLayout();
        }
        private void btnViewRemove_Click(object sender, EventArgs e)
        {
            if (lbViews.SelectedItem == null)
                return;

            if (MessageBox.Show("Delete view: " + lbViews.SelectedItem.ToString() + "?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                return;

            _lbViews_SelectedIndexChangedSuspended = true;
            // The removed view's shown layers are dropped unsaved, and LoadViews then selects the
            // first remaining view.
            _Views.RemoveAt(lbViews.SelectedIndex);
            LoadViews();
            _lbViews_SelectedIndexChangedSuspended = false;
        }

        private void LoadViews()
        {
            lbViews.Items.Clear();
            lbLayers.Items.Clear();

            if (_Views.Count == 0)
            {
                _SelectedViewIndex = -1;
                // With no views, both indexes are reset to -1, so SaveLayers later does nothing.
                lbViews.SelectedIndex = -1;
                return;
            }

            for (int i = 0; i < _Views.Count; i++)
                lbViews.Items.Add(_Views[i].Name);

            lbViews.SelectedIndex = 0;
            _SelectedViewIndex = 0;

            // Called directly because the change event from the line above may be suspended, as
            // during removal.
            LoadLayers();
        }
    }
}
