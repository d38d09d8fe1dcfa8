/*
 * Supplies icon images from three sources: bitmap files under a pack URI, ready-made DrawingImage
 * entries in a vector resource dictionary, and path-data strings in that same dictionary that are
 * parsed into drawings on demand. Every public image property is expression-bodied, so each read
 * runs its loader again rather than returning a cached result. Geometry-based icons go from a key
 * through get_geometric_path to create_drawing, which builds one GeometryDrawing per path inside a
 * DrawingGroup. create_icon or create_icon_and_rotate then wraps that group in a frozen
 * DrawingImage. The dictionary is loaded once by a static initializer, and every lookup into it is
 * made while holding a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using briribex;
using pelvario.ui.dpi;

namespace pelvario.ui
{
    public class Icons
    {
        //Geometric Path Keys
        public const string AddBoxesGeometryKey = "AddBoxesGeometryKey";
        /// <summary>
        /// Each of these key strings equals its constant's name and must match a key in the vector
        /// dictionary, whose value get_geometric_path reads as either one path string or a string
        /// array.
        /// </summary>
        public const string AddFileGeometryKey = "AddFileGeometryKey";
        public const string AddFileThinGeometryKey = "AddFileThinGeometryKey";
        public const string AttachAlgosKey = "AttachAlgosKey";
        public const string CheckMarkGeometryKey = "CheckMarkGeometryKey";
        public const string CopyWFGeometryKey = "CopyWFGeometryKey";
        public const string CopyBoxesGeometryKey = "CopyBoxesGeometryKey";
        public const string DataEditGeometryKey = "DataEditGeometryKey";
        public const string DetachAlgosKey = "DetachAlgosKey";
        public const string DiskGeometryKey = "DiskGeometryKey";
        public const string DiskFileGeometryKey = "DiskFileGeometryKey";
        public const string DocumentGeometryKey = "DocumentGeometryKey";
        public const string DocumentAddGeometryKey = "DocumentAddGeometryKey";
        public const string DocumentBrokenGeometryKey = "DocumentBrokenGeometryKey";
        public const string DocumentCopyGeometryKey = "DocumentCopyGeometryKey";
        public const string DocumentEmptyGeometryKey = "DocumentEmptyGeometryKey";
        public const string DocumentPairGeometryKey = "DocumentPairGeometryKey";
        public const string DocumentStarGeometryKey = "DocumentStarGeometryKey";
        public const string DraggableGeometryKey = "DraggableGeometryKey";
        public const string EditDocumentAltGeometryKey = "EditDocumentAltGeometryKey";
        public const string EditDocumentGeometryKey = "EditDocumentGeometryKey";
        public const string GearGeometryKey = "GearGeometryKey";
        public const string HornGeometryKey = "HornGeometryKey";
        public const string KeyGeometryKey = "KeyGeometryKey";
        public const string LetterAKey = "LetterAKey";
        public const string LetterDKey = "LetterDKey";
        public const string MenuOrientationGeometryKey = "MenuOrientationGeometryKey";
        public const string OrdersGeometryKey = "OrdersGeometryKey";
        public const string PauseGeometryKey = "PauseGeometryKey";
        public const string PaymentGeometryKey = "PaymentGeometryKey";
        public const string PencilGeometryKey = "PencilGeometryKey";
        public const string PlayGeometryKey = "PlayGeometryKey";
        public const string ProhibitedGeometryKey = "ProhibitedGeometryKey";
        public const string RubberStampGeometryKey = "RubberStampGeometryKey";
        public const string SpeakerGeometryKey = "SpeakerGeometryKey";
        public const string StarGeometryKey = "StarGeometryKey";
        public const string ToolsGeometryKey = "ToolsGeometryKey";
        public const string TrashGeometryKey = "TrashGeometryKey";
        public const string UndoCircularGeometryKey = "UndoCircularGeometryKey";
        public const string WarningExclamationGeometryKey = "WarningExclamationGeometryKey";
        public const string WarningGeometryKey = "WarningGeometryKey";
        /// <summary>
        /// Returns a raw Geometry rather than an image, parsed again on every read from only the
        /// first path stored under the key, with an empty string as the fallback when there is
        /// none.
        /// </summary>
        public static Geometry PlayGeometry => Geometry.Parse(get_geometric_path(PlayGeometryKey).FirstOrDefault() ?? string.Empty);
        private static Uri uri(string filename) => new Uri(base_uri + filename);

        /// <summary>
        /// Builds a BitmapImage from a file under Images/Icons and passes it through
        /// WPFExtensions.frozen; the shared dictionary is not touched, so no lock is taken.
        /// </summary>
        [Obsolete("Please only add new vector icons using icons.xaml")]
        private static ImageSource load_image(string filename) => WPFExtensions.frozen(
            new BitmapImage(uri(filename))
        );

        /// <summary>
        /// The dictionary entry must be a DrawingImage, or the cast throws InvalidCastException.
        /// </summary>
        private static ImageSource load_resource_and_freeze(string resource_name)
        {
            lock(_resources) return WPFExtensions.frozen(
                (DrawingImage)_resources[resource_name]
            );
        }
        
        public static ImageSource Logo => load_image("logo.ico");

        public static ImageSource Admin => load_resource_and_freeze("Admin");

        public static ImageSource Analytics => load_resource_and_freeze("Analytics");

        public static ImageSource Sheets => load_resource_and_freeze("Sheets");

        public static ImageSource Trades => load_resource_and_freeze("Trades");

        public static ImageSource Depth => load_resource_and_freeze("Depth");

        public static ImageSource Ladder => load_resource_and_freeze("Ladder");

        public static ImageSource SheetsRed => load_image("SheetsRed.png");

        public static ImageSource SheetsGreen => load_image("SheetsGreen.png");
        
        public static ImageSource Spreads => load_resource_and_freeze("Spreads");

        public static ImageSource BlueSpreads => load_image("BlueSpread.ico");

        public static ImageSource Reports => load_resource_and_freeze("Reports");

        public static ImageSource Risk => load_resource_and_freeze("Risk");

        public static ImageSource Eye => load_resource_and_freeze("Eye");

        public static ImageSource Coins => load_resource_and_freeze("Coins");

        public static ImageSource DataCopy => load_image("DataCopy.ico");

        public static ImageSource Refresh => load_image("Refresh.png");

        public static ImageSource FavoriteWindow => load_image("FavoriteWindow.png");

        public static ImageSource Browser => load_resource_and_freeze("Browser");

        public static ImageSource Date => load_image("Date.png");

        public static ImageSource Cube3d => load_resource_and_freeze("Cube");

        /// <summary>
        /// Algo and Quote are aliases: each read goes through the aliased getter, so Algo shows the
        /// "Cube" resource and Quote the "Surface" resource.
        /// </summary>
        public static ImageSource Algo => Cube3d;

       public static ImageSource Quote => Math;

        public static ImageSource Math => load_resource_and_freeze("Surface");

        public static ImageSource Abacus => load_image("Abacus.png");

        public static ImageSource Delete => load_image("Delete.png");

        public static ImageSource Up_Arrow => load_image("Arrowhead-Up.png");

        public static ImageSource Down_Arrow => load_image("Arrowhead-Down.png");

        public static ImageSource Zoom_In => load_image("Zoom-In.png");

        public static ImageSource Zoom_Out => load_image("Zoom-Out.png");

        public static ImageSource InsertionArrow => load_image("InsertionArrow.png");

        public static ImageSource Bookmarks => load_resource_and_freeze("Bookmarks");

        public static ImageSource Window => load_resource_and_freeze("Window");

        public static ImageSource ActiveWindow => load_resource_and_freeze("ActiveWindow");

        public static ImageSource Crucible => load_resource_and_freeze("Crucible");

        public static ImageSource Accounting => load_resource_and_freeze("Accounting");

        public static ImageSource Add => load_resource_and_freeze("Add");

        public static ImageSource AddBoxes => create_icon(AddBoxesGeometryKey);

        public static ImageSource AddEncircled => load_resource_and_freeze("AddEncircled");

        /// <summary>
        /// Uses the key built by Smashicons, "Smashicons.AddFile.GeometryKey", not the outer
        /// AddFileGeometryKey constant, whose string is "AddFileGeometryKey".
        /// </summary>
        public static ImageSource AddFile => create_icon(Icons.Smashicons.AddFileGeometryKey);

        public static ImageSource AttachAlgos => create_icon(AttachAlgosKey);

        public static ImageSource Beaker => load_resource_and_freeze("Beaker");

        public static ImageSource Book => load_resource_and_freeze("Book");

        public static ImageSource Orders => create_icon(OrdersGeometryKey);

        public static ImageSource AddOrders => load_resource_and_freeze("AddOrders");

        public static ImageSource CancelOrders => load_resource_and_freeze("CancelOrders");

        public static ImageSource CancelBuys => load_resource_and_freeze("CancelBuys");

        public static ImageSource CancelSells => load_resource_and_freeze("CancelSells");

        public static ImageSource CancelSelected => load_resource_and_freeze("CancelSelected");

        public static ImageSource LadderCancelOrders => load_resource_and_freeze("LadderCancelOrders");

        public static ImageSource LadderCancelBuys => load_resource_and_freeze("LadderCancelBuys");

        public static ImageSource LadderCancelSells => load_resource_and_freeze("LadderCancelSells");

        public static ImageSource Synthetics => load_resource_and_freeze("Synthetics");

        public static ImageSource AddSynthetic => load_resource_and_freeze("AddSynthetic");

        public static ImageSource RemoveSynthetic => load_resource_and_freeze("RemoveSynthetic");

        public static ImageSource ModifySynthetic => load_resource_and_freeze("ModifySynthetic");

        public static ImageSource CloneSynthetic => load_resource_and_freeze("CloneSynthetic");

        public static ImageSource ModifyOrder => load_resource_and_freeze("ModifyOrder");

        public static ImageSource CheckMark => create_icon(CheckMarkGeometryKey);

        public static ImageSource Clock => load_resource_and_freeze("Clock");

        public static ImageSource CopyWF => create_icon(CopyWFGeometryKey);

        /// <summary>
        /// One frozen pen, shared by every CopyBoxes image, whose stroke width comes from
        /// HighDpiExtensions.RoundLayoutValue(5).
        /// </summary>
        static readonly Pen _copy_boxes_pen = WPFExtensions.frozen(
            new Pen(Brushes.Black, HighDpiExtensions.RoundLayoutValue(5))
        );
        /// <summary>
        /// A null brush means the geometry is only stroked by the pen and never filled.
        /// </summary>
        public static ImageSource CopyBoxes => create_icon(CopyBoxesGeometryKey, null, _copy_boxes_pen, null);

        public static ImageSource DataEdit => create_icon(DataEditGeometryKey);
        
        public static ImageSource Defrag => load_resource_and_freeze("Defrag");

        /// <summary>
        /// Drawn red and turned 90 degrees about the drawing's origin, because a RotateTransform
        /// with no center rotates around (0,0).
        /// </summary>
        public static ImageSource DetachAlgos => create_icon_and_rotate(DetachAlgosKey, Brushes.Red, null, null, 90);

        public static ImageSource Disk => create_icon(DiskGeometryKey);

        public static ImageSource DiskFile => create_icon(DiskFileGeometryKey);

        public static ImageSource Display => load_resource_and_freeze("Display");

        public static ImageSource DocumentAdd => create_icon(DocumentAddGeometryKey);

        public static ImageSource DocumentBroken => create_icon(DocumentBrokenGeometryKey);

        public static ImageSource DocumentCopy => create_icon(DocumentCopyGeometryKey);

        public static ImageSource DocumentEmpty => create_icon(DocumentEmptyGeometryKey);

        public static ImageSource DocumentPair => create_icon(DocumentPairGeometryKey);

        public static ImageSource DocumentStar => create_icon(DocumentStarGeometryKey);

        public static ImageSource Draggable => create_icon(DraggableGeometryKey);

        /// <summary>
        /// This literal is the same string that Smashicons.EditDocumentGeometryKey holds, because
        /// _fmt("EditDocument") builds exactly this text.
        /// </summary>
        public static ImageSource EditDocument => create_icon("Smashicons.EditDocument.GeometryKey");

        public static ImageSource Export => load_resource_and_freeze("Export");

        public static ImageSource Filter => load_resource_and_freeze("Filter");

        public static ImageSource FilterActive => load_resource_and_freeze("FilterActive");

        public static ImageSource FilterError => load_resource_and_freeze("FilterError");

        public static ImageSource Gear => create_icon(GearGeometryKey);

        public static ImageSource Horn => create_icon(HornGeometryKey);

        public static ImageSource Import => load_resource_and_freeze("Import");

        public static ImageSource Key => create_icon(KeyGeometryKey);

        public static ImageSource Knight => load_resource_and_freeze("Knight");

        public static ImageSource MenuOrientation => create_icon(MenuOrientationGeometryKey);

        public static ImageSource Pause => create_icon(PauseGeometryKey);

        public static ImageSource Payment => create_icon(PaymentGeometryKey);

        public static ImageSource Pencil => create_icon(PencilGeometryKey);

        public static ImageSource Play => create_icon(PlayGeometryKey);

        public static ImageSource Prohibited => create_icon(ProhibitedGeometryKey);

        public static ImageSource RubberStamp => create_icon(RubberStampGeometryKey);

        /// <summary>
        /// Reuses the undo geometry mirrored left to right: ScaleTransform(-1, 1) negates x and
        /// keeps y, so the arrow's direction flips.
        /// </summary>
        public static ImageSource RedoCircular => create_icon(UndoCircularGeometryKey, Brushes.Black, null, new ScaleTransform(-1, 1));

        public static ImageSource Spawn => load_resource_and_freeze("Spawn");

        public static ImageSource Speaker => create_icon(SpeakerGeometryKey);

        public static ImageSource Star => create_icon(StarGeometryKey);

        public static ImageSource Target => load_resource_and_freeze("Target");

        public static ImageSource Tetris => load_resource_and_freeze("Tetris");

        public static ImageSource Tools => create_icon(ToolsGeometryKey);

        public static ImageSource Trash => create_icon(TrashGeometryKey);

        /// <summary>
        /// Filled IndianRed instead of the default black.
        /// </summary>
        public static ImageSource Warning => create_icon(WarningGeometryKey, Brushes.IndianRed);

        public static ImageSource WarningExclamation => create_icon(WarningExclamationGeometryKey, Brushes.IndianRed);

        public static ImageSource UndoCircular => create_icon(UndoCircularGeometryKey);

        public static ImageSource ViewSettings => load_resource_and_freeze("ViewSettings");

        public static ImageSource Wrench => load_resource_and_freeze("Wrench");

        public static ImageSource RightArrow => load_resource_and_freeze("RightArrow");

        public static ImageSource DownArrow => load_resource_and_freeze("DownArrow");

        public static ImageSource Factory => load_resource_and_freeze("Factory");

        public static ImageSource DotsVertical => load_resource_and_freeze("DotsVertical");

        public static ImageSource HandPointingOverDocument => load_resource_and_freeze("HandPointingOverDocument");

        public static ImageSource Support => load_resource_and_freeze("SupportIcon");

        /// <summary>
        /// Looks up the dictionary key "FloppyDisk" directly; no constant is declared for it.
        /// </summary>
        public static ImageSource FloppyDisk => create_icon("FloppyDisk");

        /// <summary>
        /// Shorthand that uses a black fill, no stroke and no transform.
        /// </summary>
        public static ImageSource create_icon(
            string geometric_path_key)
        {
            return create_icon(geometric_path_key, Brushes.Black);
        }

        /// <summary>
        /// Freezing the DrawingImage before returning it makes it unmodifiable and usable from
        /// threads other than the one that created it.
        /// </summary>
        public static ImageSource create_icon(
            string geometric_path_key, Brush brush, Pen pen = null, Transform transform = null)
        {
            var image = new DrawingImage(
                create_drawing(geometric_path_key, brush, pen, transform)
            );

            image.Freeze();
            return image;
        }

        /// <summary>
        /// The caller's transform sits on the inner group and the rotation on the outer one, so the
        /// transform applies first and the turn by degrees second. A null brush is replaced with
        /// black here, whereas create_icon passes a null brush through and leaves the shape
        /// unfilled.
        /// </summary>
        public static ImageSource create_icon_and_rotate(
            string geometric_path_key, Brush brush = null, Pen pen = null, Transform transform = null, double degrees = 90)
        {
            if (brush == null)
                brush = Brushes.Black;
            
            var drawing = create_drawing(geometric_path_key, brush, pen, transform);

            var image = new DrawingImage(
                new DrawingGroup
                {
                    Children = { drawing },
                    Transform = new RotateTransform(degrees),
                }
            );

            image.Freeze();
            return image;
        }

        /// <summary>
        /// Shorthand for the keyed overload with a black fill.
        /// </summary>
        public static Drawing create_drawing(
            string geometric_path_key)
        {
            return create_drawing(geometric_path_key, Brushes.Black);
        }

        /// <summary>
        /// Resolves the key to its path strings and hands them to the sequence overload.
        /// </summary>
        public static Drawing create_drawing(
            string geometric_path_key, Brush brush, Pen pen = null, Transform transform = null)
        {
            return create_drawing(
                get_geometric_path(geometric_path_key),
                brush, pen, transform);
        }

        /// <summary>
        /// paths must not be null; get_geometric_path returns null when the key's value is neither
        /// a string nor a string array. Each path becomes its own GeometryDrawing sharing the same
        /// brush and pen, so a key holding three paths yields a group with three children.
        /// </summary>
        public static Drawing create_drawing(
            IEnumerable<string> paths, Brush brush, Pen pen = null, Transform transform = null)
        {
            var group = new DrawingGroup();
            
            // Geometry.Parse throws on path data it cannot read, which aborts the whole drawing.
            foreach (var path in paths)
                group.Children.Add(new GeometryDrawing(
                    brush, pen, Geometry.Parse(path)
                ));
            
            // Setting the transform on the group applies it to every child path at once; with
            // none, the group keeps its default transform.
            if (transform != null)
                group.Transform = transform;

            return group;
        }        
                
        /// <summary>
        /// These keys are built by _fmt rather than written out, so they are static readonly
        /// fields, not constants.
        /// </summary>
        public static class Smashicons
        {
            /// <summary>
            /// For example, "Save" becomes "Smashicons.Save.GeometryKey".
            /// </summary>
            static string _fmt(string name)
            {
                return "Smashicons." + name + ".GeometryKey";
            }

            public static readonly string AddFileGeometryKey = _fmt("AddFile");
            public static readonly string EditDocumentGeometryKey = _fmt("EditDocument");
            public static readonly string DeleteDocumentGeometryKey = _fmt("DeleteDocument");
            public static readonly string SaveGeometryKey = _fmt("Save");
        }
        
        /// <summary>
        /// Returns the path data stored under a key as a sequence, whatever shape the entry takes.
        /// A string yields a one-element array; a null or empty string is logged and replaced by an
        /// empty string, so the caller still gets one entry. A string array is filtered of null and
        /// empty entries, so three entries with one empty yield two. Any other value, including
        /// null, returns null.
        /// </summary>
        public static IEnumerable<string> get_geometric_path(string geometric_path_key)
        {
            object ret;
            // Only the lookup itself is locked; the string or array it returns is inspected
            // outside the lock.
            lock(_resources) 
                ret = _resources[geometric_path_key];
            switch(ret)
            {
                case string str:
                    if (string.IsNullOrEmpty(str))
                    {
                        Log.Api.Error(
                            "Resource lookup of '" + geometric_path_key +
                            "' did not return a valid string.", nameof(geometric_path_key)
                        );
                        str = string.Empty;
                    }
                    return new[] { str };

                case string[] arr:
                    // ToArray makes a new array, so callers never receive the dictionary's own
                    // array.
                    return arr.Where(p => !string.IsNullOrEmpty(p)).ToArray();
           }
           return null;
        }
        
        /// <summary>
        /// Prefix that uri combines with a file name to address bitmap icons.
        /// </summary>
        static readonly string base_uri = "pack://application:,,,/Images/Icons/";
        //lock on _resources for using WPFExtensions.frozen on the result
        static ResourceDictionary _resources = (ResourceDictionary)Application.LoadComponent(
            new Uri("/Images/Vector/Icons.xaml", UriKind.RelativeOrAbsolute)
        );
    }
}
