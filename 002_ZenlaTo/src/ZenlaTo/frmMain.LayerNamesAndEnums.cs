using System.Windows.Forms;
using Google.KML;
using System.Drawing.Imaging;

namespace ZenlaTo
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        //system element layer names
        //The measurements drawn on the map
        private static string _SysMeasureLayer = "ZenlaTo_Measure";

        //The layer that contains live section controler objects
        private static string _SysBlankLayer = "ZenlaTo_Blank";

        #region Nested Classes, Delegates, and Enums

        /// <summary>
        /// Map tools the form can switch between.
        /// </summary>
        private enum Function
        {
            ZoomIn,
            ZoomOut,
            Center,
            ObjectCreate,
            ObjectDelete,
            ObjectProperties,
            LiveMap,
            Measure,
            Position
        }

        /// <summary>
        /// How the map is being used: following live position, drawing, going to a point or crop
        /// scouting.
        /// </summary>
        private enum MappingMode
        {
            Live,
            Draw,
            GoTo,
            CropScout,
            Edit
        }

        #endregion Nested Classes, Delegates, and Enums
    }
}
