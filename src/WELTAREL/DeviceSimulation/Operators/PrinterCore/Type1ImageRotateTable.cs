/*
 * Picks a rotation in degrees and a result orientation for placing a page laid out on one sheet
 * onto another sheet, or returns null. GetImageRotateSettings tests the two sheets in a fixed
 * order: identical size and orientation, same size with a different orientation, two exact
 * media-name pairings, then a width/height cross match. The first test that holds either yields
 * null or picks one of five lookup tables. Each private Get helper turns enum values into integer
 * row and column indexes without range checks. The tables are built by InitializeTable from the
 * constructor, so every lookup depends on that call having run.
 */
namespace WELTAREL.DeviceSimulation.Operators.PrinterCore
{
    using FoldProcessing;
    using WELTAREL.PrinterLib;
    using WELTAREL.PreviewDocument.Settings;
    using static global::PrintTicketLib.Device.PrintTicketSchema.DocumentBindingEdgeSchema;

    /// <summary>
    /// Chooses the rotation, in degrees, and the resulting orientation that map a page laid out for
    /// a reference sheet onto the current sheet. All tables are filled once in the constructor and
    /// only read afterwards.
    /// </summary>
    public class Type1ImageRotateTable : IImageRotateTable
    {
        /// <summary>
        /// Index is [bindingEdge*4 + feedEdge*2 + orientation, side*2 + sideOrientation]. The same
        /// layout is used by the next three tables.
        /// </summary>
        private Pair<int, OrientationEnum>[,] feedEdgeLongEdgeBindingRotateTable;
        /// <summary>
        /// Read only through GetFeedEdgeGroupOfRotateTableOnShortEdgeBinding, which
        /// GetImageRotateSettings calls when the reference sheet passes IsShortEdge and the current
        /// sheet passes IsLongEdge. Its cells equal those of
        /// shortFeedEdgeLongEdgeBindingRotateTable, but the two are separate arrays, so an edit to
        /// one does not carry over to the other.
        /// </summary>
        private Pair<int, OrientationEnum>[,] feedEdgeShortEdgeBindingRotateTable;
        /// <summary>
        /// Read when the reference height equals the current width and none of the earlier tests in
        /// GetImageRotateSettings matched. Within one binding edge its four rows are identical, so
        /// the reference feed edge and orientation do not change the result.
        /// </summary>
        private Pair<int, OrientationEnum>[,] shortFeedEdgeLongEdgeBindingRotateTable;
        /// <summary>
        /// Read when the reference sheet passes IsLongEdge and the current sheet passes
        /// IsShortEdge. Its result orientation alternates with the row's reference orientation
        /// value. A nonzero turn appears only in columns whose current orientation value differs
        /// from the row's.
        /// </summary>
        private Pair<int, OrientationEnum>[,] shortFeedEdgeShortEdgeBindingRotateTable;
        /// <summary>
        /// Index is [orientation, bindingEdge]. It is used only when both sheets have the same size
        /// and differ only in orientation.
        /// </summary>
        private Pair<int, OrientationEnum>[,] longFeedEdgeBindingRotateTable;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the Type1ImageRotateTable class.
        /// </summary>
        public Type1ImageRotateTable()
        {
            // The tables must be built here, because every lookup method indexes them directly and
            // would throw NullReferenceException on a null field.
            this.InitializeTable();
        }

        #endregion

        /// <summary>
        /// Each step assigns a different field and reads none, so the order of these calls does not
        /// matter.
        /// </summary>
        private void InitializeTable()
        {
            // Fills feedEdgeLongEdgeBindingRotateTable, the table the width-equals-height branch
            // reads.
            this.InitializeFeedEdgeRotationTable();
            // Fills shortFeedEdgeLongEdgeBindingRotateTable, the table the height-equals-width
            // branch reads.
            this.InitializeShortFeedEdgeRotationTable();
            // Fills the 2 x 3 longFeedEdgeBindingRotateTable, which serves same-size sheets whose
            // orientations differ.
            this.InitializeLongFeedEdgeBindingRotationTable();
            // Fills feedEdgeShortEdgeBindingRotateTable, not the long-edge binding table.
            this.InitializeLongFeedEdgeRotationTable();
            // Fills shortFeedEdgeShortEdgeBindingRotateTable.
            this.InitializeShortFeedEdgeBindingRotationTable();
        }

        /// <summary>
        /// Builds the table read by GetLongEdgeOfBindingRotateTable. Its columns are binding edges,
        /// so an EDocumentBindingOption value of 3 or more has no column and the lookup throws.
        /// </summary>
        private void InitializeLongFeedEdgeBindingRotationTable()
        {
            // 2 rows by orientation and 3 columns by binding edge. Columns 0 and 1 turn 90
            // degrees, column 2 turns 270 degrees, and the orientation stored is the reference
            // orientation of that row.
            this.longFeedEdgeBindingRotateTable = new Pair<int, OrientationEnum>[2, 3];
            // Worked lookup: reference orientation value 0 and binding edge value 0 give cell [0,
            // 0], a 90-degree turn reported with Portrait.
            this.longFeedEdgeBindingRotateTable[0, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.longFeedEdgeBindingRotateTable[0, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Binding edge value 2 turns the other way, 270 degrees, and the same holds in the
            // orientation 1 row below.
            this.longFeedEdgeBindingRotateTable[0, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            // Row 1 is reached by reference orientation value 1. Its angles mirror row 0, and only
            // the stored orientation changes, to Landscape.
            this.longFeedEdgeBindingRotateTable[1, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.longFeedEdgeBindingRotateTable[1, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.longFeedEdgeBindingRotateTable[1, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
        }

        /// <summary>
        /// Builds the table read when the reference width equals the current height. Binding edge
        /// values 0 and 1 fill identical rows, so only value 2, with its 270-degree turns, changes
        /// the angle.
        /// </summary>
        private void InitializeFeedEdgeRotationTable()
        {
            // 12 rows (3 binding edges x 2 feed directions x 2 orientations) by 4 columns (2 feed
            // directions x 2 orientations). In every row columns 0 and 2, and 1 and 3, hold the
            // same values, so the current sheet's feed direction does not change the result, only
            // its orientation.
            this.feedEdgeLongEdgeBindingRotateTable = new Pair<int, OrientationEnum>[12, 4];
            // Row 0 is bindingEdge 0, feed 0 and orientation 0, and column 0 is current feed 0
            // with orientation 0. Equal orientation values give 90 degrees and Landscape, while
            // column 1, with current orientation value 1, gives 0 degrees.
            this.feedEdgeLongEdgeBindingRotateTable[0, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[0, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[0, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[0, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Row 1 has reference orientation value 1, so the turn moves to the columns whose
            // current orientation value is 1, and every cell in the row reports Portrait.
            this.feedEdgeLongEdgeBindingRotateTable[1, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[1, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[1, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[1, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Row 2 differs from row 0 only in the reference feed edge and holds the same cells,
            // so in this table the reference feed edge has no effect either.
            this.feedEdgeLongEdgeBindingRotateTable[2, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[2, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[2, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[2, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[3, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[3, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[3, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[3, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Rows 4 to 7, binding edge value 1, repeat rows 0 to 3 cell for cell.
            this.feedEdgeLongEdgeBindingRotateTable[4, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[4, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[4, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[4, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[5, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[5, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[5, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[5, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[6, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[6, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[6, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[6, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[7, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[7, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[7, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[7, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Rows 8 to 11 belong to binding edge value 2, whose turns use 270 degrees where the
            // other binding edges use 90.
            this.feedEdgeLongEdgeBindingRotateTable[8, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[8, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[8, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[8, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Worked lookup: bindingEdge 2, edgeFeed 0 and orientation 1 give row 9. A current
            // orientation value of 1 then selects column 1 or 3, which holds a 270-degree turn
            // with Portrait.
            this.feedEdgeLongEdgeBindingRotateTable[9, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[9, 1] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[9, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[9, 3] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[10, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[10, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[10, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[10, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeLongEdgeBindingRotateTable[11, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[11, 1] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.feedEdgeLongEdgeBindingRotateTable[11, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            // A cell left unset stays null in the array. GetImageRotateSettings would hand that
            // null back as no rotation instead of failing, so a missing entry goes unnoticed.
            this.feedEdgeLongEdgeBindingRotateTable[11, 3] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
        }

        /// <summary>
        /// Builds the table the height-equals-width branch reads. Within each binding edge the four
        /// rows match, so only bindingEdge and the current sheet's orientation select the angle.
        /// </summary>
        private void InitializeShortFeedEdgeRotationTable()
        {
            // Same 12 x 4 layout. Rows 0 to 3 yield Portrait and rows 4 to 11 Landscape, so here
            // the result orientation follows the binding edge rather than the reference
            // orientation.
            this.shortFeedEdgeLongEdgeBindingRotateTable = new Pair<int, OrientationEnum>[12, 4];
            // Rows 0 to 3 belong to binding edge value 0. They give no turn when the current
            // orientation value is 0 and 90 degrees when it is 1, with Portrait either way.
            this.shortFeedEdgeLongEdgeBindingRotateTable[0, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[0, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[0, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[0, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[1, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[1, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[1, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[1, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[2, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[2, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[2, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[2, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[3, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[3, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[3, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeLongEdgeBindingRotateTable[3, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Binding edge value 1 flips the pattern: 90 degrees when the current orientation
            // value is 0, none when it is 1, and Landscape throughout.
            this.shortFeedEdgeLongEdgeBindingRotateTable[4, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[4, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[4, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[4, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[5, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[5, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[5, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[5, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[6, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[6, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[6, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[6, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[7, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[7, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[7, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[7, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Binding edge value 2 keeps the binding-1 pattern but turns 270 degrees.
            this.shortFeedEdgeLongEdgeBindingRotateTable[8, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[8, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[8, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[8, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[9, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[9, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[9, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[9, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[10, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[10, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[10, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[10, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[11, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[11, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[11, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeLongEdgeBindingRotateTable[11, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
        }

        /// <summary>
        /// Builds feedEdgeShortEdgeBindingRotateTable, read when the reference sheet passes
        /// IsShortEdge and the current sheet passes IsLongEdge. As in the table above, its angles
        /// depend only on bindingEdge and the current orientation value.
        /// </summary>
        private void InitializeLongFeedEdgeRotationTable()
        {
            // Same 12 x 4 layout and the same values as the short-feed long-edge binding table
            // above.
            this.feedEdgeShortEdgeBindingRotateTable = new Pair<int, OrientationEnum>[12, 4];
            // Worked lookup: binding edge 0, current feed 1 and orientation 1 select column 3 of
            // any row from 0 to 3. That cell is 90 degrees with Portrait, whatever the reference
            // feed edge and orientation.
            this.feedEdgeShortEdgeBindingRotateTable[0, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[0, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[0, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[0, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[1, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[1, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[1, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[1, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[2, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[2, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[2, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[2, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[3, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[3, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[3, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.feedEdgeShortEdgeBindingRotateTable[3, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Row 4 starts binding edge value 1. Every row there reports Landscape and turns 90
            // degrees only for a current orientation value of 0.
            this.feedEdgeShortEdgeBindingRotateTable[4, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[4, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[4, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[4, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[5, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[5, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[5, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[5, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[6, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[6, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[6, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[6, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[7, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[7, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[7, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[7, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Row 8 starts binding edge value 2, which holds 270 in the same cells that hold 90
            // for binding edge 1.
            this.feedEdgeShortEdgeBindingRotateTable[8, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[8, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[8, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[8, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[9, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[9, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[9, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[9, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[10, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[10, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[10, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[10, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[11, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[11, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[11, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.feedEdgeShortEdgeBindingRotateTable[11, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
        }

        /// <summary>
        /// Builds the table read when the reference sheet passes IsLongEdge and the current sheet
        /// passes IsShortEdge. Rows 2 and 3 of each binding edge repeat rows 0 and 1, so the
        /// reference feed edge does not change the result.
        /// </summary>
        private void InitializeShortFeedEdgeBindingRotationTable()
        {
            // Same 12 x 4 layout. The result alternates by row: even rows (reference orientation
            // 0) give Portrait and odd rows give Landscape.
            this.shortFeedEdgeShortEdgeBindingRotateTable = new Pair<int, OrientationEnum>[12, 4];
            // Row 0 has reference orientation value 0. A current orientation value of 1, in column
            // 1 or 3, turns 90 degrees, and matching values give 0.
            this.shortFeedEdgeShortEdgeBindingRotateTable[0, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[0, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[0, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[0, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            // Row 1 has reference orientation value 1, so the turn sits in columns 0 and 2, where
            // the current orientation value is 0.
            this.shortFeedEdgeShortEdgeBindingRotateTable[1, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[1, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[1, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[1, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[2, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[2, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[2, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[2, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[3, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[3, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[3, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[3, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Binding edge value 1 repeats the binding-0 rows exactly.
            this.shortFeedEdgeShortEdgeBindingRotateTable[4, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[4, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[4, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[4, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[5, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[5, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[5, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[5, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[6, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[6, 1] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[6, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[6, 3] = new Pair<int, OrientationEnum>(90, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[7, 0] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[7, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[7, 2] = new Pair<int, OrientationEnum>(90, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[7, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // For binding edge value 2, a Portrait result turns 270 degrees in columns 1 and 3,
            // while Landscape rows turn 270 degrees in columns 0 and 2.
            this.shortFeedEdgeShortEdgeBindingRotateTable[8, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[8, 1] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[8, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[8, 3] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[9, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[9, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[9, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[9, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            // Row 10 is bindingEdge 2, edgeFeed 1 and orientation 0, and it repeats row 8. For
            // example, current side 1 with orientation 1 selects column 3, a 270-degree turn with
            // Portrait.
            this.shortFeedEdgeShortEdgeBindingRotateTable[10, 0] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[10, 1] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[10, 2] = new Pair<int, OrientationEnum>(0, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[10, 3] = new Pair<int, OrientationEnum>(270, OrientationEnum.Portrait);
            this.shortFeedEdgeShortEdgeBindingRotateTable[11, 0] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[11, 1] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
            this.shortFeedEdgeShortEdgeBindingRotateTable[11, 2] = new Pair<int, OrientationEnum>(270, OrientationEnum.Landscape);
            // A binding edge value of 3 would need rows 12 to 15 here and in the other three 12 x
            // 4 tables, plus a fourth column in the 2 x 3 table. Without them its lookups throw
            // IndexOutOfRangeException.
            this.shortFeedEdgeShortEdgeBindingRotateTable[11, 3] = new Pair<int, OrientationEnum>(0, OrientationEnum.Landscape);
        }

        /// <summary>
        /// Compared by exact name, not by dimensions, so a sheet of the same size under another
        /// name does not count.
        /// </summary>
        private bool IsLongEdge(MediaSizeSetting mediaSize)
        {
            // A null mediaSize throws NullReferenceException here. A null name just fails the
            // comparison.
            if (mediaSize.MediaSizeName == StringTable.DecodeLongEdgeMediaSizeName())
            {
                // True sends GetImageRotateSettings to a name-based table, but only if neither
                // equal-size branch before it already matched.
                return true;
            }

            // False lets the caller fall through to the width/height comparisons. A name that
            // differs only in case or spacing also ends up here, because string equality is
            // ordinal.
            return false;
        }

        /// <summary>
        /// Also an exact, case-sensitive name match against a single decoded name.
        /// </summary>
        private bool IsShortEdge(MediaSizeSetting mediaSize)
        {
            // As in IsLongEdge, a null mediaSize throws NullReferenceException. The name to
            // compare is fetched from StringTable on every call, not stored.
            if (mediaSize.MediaSizeName == StringTable.DecodeTextAt346Len36())
            {
                // True here counts in GetImageRotateSettings only when the other sheet passes
                // IsLongEdge. A short-edge match on its own selects no table.
                return true;
            }

            // When both name tests fail for a pair of sheets, only the dimension-swap branches
            // remain.
            return false;
        }

        /// <summary>
        /// Called only for the reference-width-equals-current-height case. Rows for binding edge
        /// values 0 and 1 match and feed edges never change a cell. The result therefore depends on
        /// whether bindingEdge is 2 and whether the two orientation values are equal.
        /// </summary>
        private Pair<int, OrientationEnum> GetFeedEdgeGroupOfRotateTableOnLongEdgeBinding(EPaperFeedDirection edgeFeed, OrientationEnum orientation, EDocumentBindingOption bindingEdge, EPaperFeedDirection side, OrientationEnum sideOrientation)
        {
            // Rows hold 4 entries per binding edge and columns 2 per feed direction, so
            // bindingEdge must be 0 to 2 and edgeFeed, orientation, side and sideOrientation 0 or
            // 1. For example, bindingEdge 2, edgeFeed 1 and orientation 0 give row 2*4 + 1*2 + 0 =
            // 10. A value outside those ranges throws IndexOutOfRangeException.
            int sheetGroupIndex = ((int)bindingEdge * 4) + ((int)edgeFeed * 2) + (int)orientation;
            // Column index: side 1 with sideOrientation 1 gives 1*2 + 1 = 3, the last of the 4
            // columns.
            int sheetSideIndex = ((int)side * 2) + (int)sideOrientation;

            // The stored Pair instance is returned, not a copy, so every caller asking for the
            // same cell gets the same object.
            return this.feedEdgeLongEdgeBindingRotateTable[sheetGroupIndex, sheetSideIndex];
        }

        /// <summary>
        /// Called when the reference height equals the current width and the earlier tests failed.
        /// Its row and column formula matches GetFeedEdgeGroupOfRotateTableOnLongEdgeBinding, so
        /// the same enum ranges hold.
        /// </summary>
        private Pair<int, OrientationEnum> GetShortFeedEdgeGroupOfRotateTableOnLongEdgeBinding(EPaperFeedDirection edgeFeed, OrientationEnum orientation, EDocumentBindingOption bindingEdge, EPaperFeedDirection side, OrientationEnum sideOrientation)
        {
            // Example: bindingEdge 1, edgeFeed 0 and orientation 1 give row 4 + 0 + 1 = 5.
            int sheetGroupIndex = ((int)bindingEdge * 4) + ((int)edgeFeed * 2) + (int)orientation;
            // Example: side 0 with sideOrientation 0 gives column 0.
            int sheetSideIndex = ((int)side * 2) + (int)sideOrientation;

            // With those indexes, cell [5, 0] holds 90 degrees and Landscape, and any row from 4
            // to 7 gives the same value in that column.
            return this.shortFeedEdgeLongEdgeBindingRotateTable[sheetGroupIndex, sheetSideIndex];
        }

        /// <summary>
        /// Called when the reference sheet passes IsShortEdge and the current sheet passes
        /// IsLongEdge. A bad enum value throws IndexOutOfRangeException, as in the other 12 x 4
        /// lookups.
        /// </summary>
        private Pair<int, OrientationEnum> GetFeedEdgeGroupOfRotateTableOnShortEdgeBinding(EPaperFeedDirection edgeFeed, OrientationEnum orientation, EDocumentBindingOption bindingEdge, EPaperFeedDirection side, OrientationEnum sideOrientation)
        {
            // Example: bindingEdge 0, edgeFeed 1 and orientation 1 give row 0 + 2 + 1 = 3.
            int sheetGroupIndex = ((int)bindingEdge * 4) + ((int)edgeFeed * 2) + (int)orientation;
            // Example: side 1 with sideOrientation 0 gives column 2.
            int sheetSideIndex = ((int)side * 2) + (int)sideOrientation;

            // Cell [3, 2] holds 0 degrees with Portrait. That is a Pair rather than null, so the
            // caller receives an object even when no turn is needed.
            return this.feedEdgeShortEdgeBindingRotateTable[sheetGroupIndex, sheetSideIndex];
        }

        /// <summary>
        /// Called when the reference sheet passes IsLongEdge and the current sheet passes
        /// IsShortEdge, the reverse of the name pairing in the previous method.
        /// </summary>
        private Pair<int, OrientationEnum> GetShortFeedEdgeGroupOfRotateTableOnShortEdgeBinding(EPaperFeedDirection edgeFeed, OrientationEnum orientation, EDocumentBindingOption bindingEdge, EPaperFeedDirection side, OrientationEnum sideOrientation)
        {
            // Example: bindingEdge 2, edgeFeed 0 and orientation 1 give row 8 + 0 + 1 = 9.
            int sheetGroupIndex = ((int)bindingEdge * 4) + ((int)edgeFeed * 2) + (int)orientation;
            // Example: side 0 with sideOrientation 0 gives column 0.
            int sheetSideIndex = ((int)side * 2) + (int)sideOrientation;

            // Cell [9, 0] holds 270 degrees with Landscape, because the orientation values 1 and 0
            // differ and the binding edge is 2.
            return this.shortFeedEdgeShortEdgeBindingRotateTable[sheetGroupIndex, sheetSideIndex];
        }

        /// <summary>
        /// orientation must be 0 or 1 and bindingEdge 0 to 2, otherwise IndexOutOfRangeException is
        /// thrown.
        /// </summary>
        private Pair<int, OrientationEnum> GetLongEdgeOfBindingRotateTable(OrientationEnum orientation, EDocumentBindingOption bindingEdge)
        {
            // The cast does no range check, so the array bounds are the only guard.
            int integerOrientation = (int)orientation;
            // Example: binding edge value 2 becomes column 2, the only column that turns 270
            // degrees.
            int integerbindingEdge = (int)bindingEdge;
            // Orientation is the row and binding edge the column, the reverse of the order of the
            // parameters.
            return this.longFeedEdgeBindingRotateTable[integerOrientation, integerbindingEdge];
        }

        /// <summary>
        /// Return the appropriate rotation value between two sheets' feed direction, orientation and binding edge.
        /// </summary>
        /// <param name="refSheetMediaSize">The media size of the reference sheet.</param>
        /// <param name="refSheetFeedEdge">The feed direction of the reference sheet.</param>
        /// <param name="refSheetOrientation">The orientation of the reference sheet.</param>
        /// <param name="bindingEdge">The binding edge of the job.</param>
        /// <param name="currentSheetMediaSize">The media size of the current sheet.</param>
        /// <param name="currentSheetFeedEdge">The feed direction of the current sheet.</param>
        /// <param name="currentSheetOrientation">The orientation of the current sheet.</param>
        /// <returns>The pair of rotation value (degrees) and orientation between current sheet and reference sheet. Null represents no rotate.</returns>
        public Pair<int, OrientationEnum> GetImageRotateSettings(MediaSizeSetting refSheetMediaSize, EPaperFeedDirection refSheetFeedEdge, OrientationEnum refSheetOrientation, EDocumentBindingOption bindingEdge, MediaSizeSetting currentSheetMediaSize, EPaperFeedDirection currentSheetFeedEdge, OrientationEnum currentSheetOrientation)
        {
            // Stays null when no branch matches, so a size pair that is neither equal, nor matched
            // by name, nor a width/height swap returns null, which the contract reads as "no
            // rotate".
            Pair<int, OrientationEnum> rotateSetting = null;

            // This test must come first. An identical size and orientation needs no rotation, and
            // the next branch would otherwise look up a rotation for it.
            if (refSheetMediaSize.MediaSizeHeightInMicrons == currentSheetMediaSize.MediaSizeHeightInMicrons
                && refSheetMediaSize.MediaSizeWidthInMicrons == currentSheetMediaSize.MediaSizeWidthInMicrons
                && refSheetOrientation == currentSheetOrientation)
            {
                // Assigning null ends the if/else chain, so identical sheets skip every lookup
                // below. The same null is returned when no branch matches, so callers cannot tell
                // those two cases apart. A 0-degree Pair from a table is a separate result.
                rotateSetting = null;
            }
            else if (
                refSheetMediaSize.MediaSizeHeightInMicrons == currentSheetMediaSize.MediaSizeHeightInMicrons
                && refSheetMediaSize.MediaSizeWidthInMicrons == currentSheetMediaSize.MediaSizeWidthInMicrons
                && refSheetOrientation != currentSheetOrientation)
            {
                // Same size but different orientation. Only the reference orientation and the
                // binding edge select the entry, and the feed directions are ignored here.
                rotateSetting = this.GetLongEdgeOfBindingRotateTable(refSheetOrientation, bindingEdge);
            }
            else if (
                this.IsLongEdge(refSheetMediaSize) && this.IsShortEdge(currentSheetMediaSize))
            {
                // Long-edge reference with short-edge current sheet reads
                // shortFeedEdgeShortEdgeBindingRotateTable.
                rotateSetting = this.GetShortFeedEdgeGroupOfRotateTableOnShortEdgeBinding(refSheetFeedEdge, refSheetOrientation, bindingEdge, currentSheetFeedEdge, currentSheetOrientation);
            }
            else if (
                this.IsShortEdge(refSheetMediaSize) && this.IsLongEdge(currentSheetMediaSize))
            {
                // Short-edge reference with long-edge current sheet reads
                // feedEdgeShortEdgeBindingRotateTable.
                rotateSetting = this.GetFeedEdgeGroupOfRotateTableOnShortEdgeBinding(refSheetFeedEdge, refSheetOrientation, bindingEdge, currentSheetFeedEdge, currentSheetOrientation);
            }
            else if (refSheetMediaSize.MediaSizeWidthInMicrons == currentSheetMediaSize.MediaSizeHeightInMicrons)
            {
                // Reads feedEdgeLongEdgeBindingRotateTable.
                rotateSetting = this.GetFeedEdgeGroupOfRotateTableOnLongEdgeBinding(refSheetFeedEdge, refSheetOrientation, bindingEdge, currentSheetFeedEdge, currentSheetOrientation);
            }
            else if (refSheetMediaSize.MediaSizeHeightInMicrons == currentSheetMediaSize.MediaSizeWidthInMicrons)
            {
                // Reads shortFeedEdgeLongEdgeBindingRotateTable.
                rotateSetting = this.GetShortFeedEdgeGroupOfRotateTableOnLongEdgeBinding(refSheetFeedEdge, refSheetOrientation, bindingEdge, currentSheetFeedEdge, currentSheetOrientation);
            }

            // Example: a reference of 210000 by 297000 microns and a current sheet of 297000 by
            // 210000 that match neither name reach the width-equals-height branch. Because that
            // test comes first, the height-equals-width lookup runs only when the reference height
            // matches the current width but the reference width does not match the current height.
            return rotateSetting;
        }
    }
}
