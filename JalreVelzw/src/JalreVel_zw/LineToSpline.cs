/*
 * Runs the LineToSpline command, which replaces a picked line with a spline joining the same two
 * points. Run calls Initialize first; it keeps asking for a curve until the picked object's class
 * is AcDbLine, and stops if selection fails. Evaluate then opens one transaction and hands it to
 * LineToSplineConverter. The converter builds the spline, copies the line's properties and adds
 * the spline to the line's groups. Evaluate then erases the line and commits, so all of these
 * changes are saved together.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Runtime;
using Library;
using ZWLibrary;

namespace Utilities.LineToSpline
{
    /// <summary>
    /// Turns one curve into a spline inside a transaction it is given; the caller owns that
    /// transaction and decides whether to commit it.
    /// </summary>
    internal class LineToSplineConverter
    {
        private Transaction _tr;
        private ObjectId _selected;
        public LineToSplineConverter(ObjectId selected, Transaction tr)
        {
            _tr = tr;
            _selected = selected;
        }
        public Spline Spline { get; internal set; }
        /// <summary>
        /// On any status other than OK from AddSpline that status is returned at once, so Spline is
        /// never set and no groups are touched.
        /// </summary>
        internal ErrorStatus ToSpline()
        {
            Curve toBeConverted = _tr.GetObject(_selected, OpenMode.ForRead) as Curve;
            Point3d startPoint = toBeConverted.StartPoint;
            Point3d endPoint = toBeConverted.EndPoint;
            Spline spline;
            var result = ZWDrawer.AddSpline(startPoint, endPoint, out spline, _tr, ObjectId.Null);
            if (result != ErrorStatus.OK)
                return result;
            Spline = spline;
            // Copies the original entity's shared properties, such as layer and color, onto the
            // new spline.
            Spline.SetPropertiesFrom(toBeConverted);
            JoinToGroups();
            return ErrorStatus.OK;
        }
        /// <summary>
        /// Opens each group that contains the original object for write and appends the new
        /// spline's id, so the spline keeps the line's group membership after the line is erased.
        /// </summary>
        private void JoinToGroups()
        {
            foreach (ObjectId group in GroupReader.GetGroups(_selected, _tr))
            {
                (_tr.GetObject(group, OpenMode.ForWrite) as Group).Append(Spline.Id);
            }
        }
    }
    public class LineToSpline_cmd
    {
        private ITextProvider _textProvider;
        private ObjectId Selected;
        private Spline spline;
        private Transaction _tr;

        [CommandMethodAttribute("LineToSpline")]
        public static void Run()
        {
            var lineToSpline_cmd = new LineToSpline_cmd(new UtilsTextProvider());

            // A failed or cancelled selection ends the command before any transaction is opened.
            if (lineToSpline_cmd.Initialize() != ErrorStatus.OK)
                return;

            lineToSpline_cmd.Evaluate();

            lineToSpline_cmd.Finalize();
        }
        private LineToSpline_cmd(ITextProvider textProvider)
        {
            _textProvider = textProvider;
        }
        protected ErrorStatus Initialize()
        {
            return askForLine();
        }
        private ErrorStatus askForLine()
        {
            CurveSelector curveSelector;
            ErrorStatus result;
            // A pick whose class is not AcDbLine brings up the prompt again; only a non-OK status
            // from the selector leaves the loop early.
            while (true)
            {
                curveSelector = new CurveSelector(_textProvider.get("IDS_SelectLineToConverToSpline_prompt"), _textProvider.get("IDS_SelectLineToConverToSpline_invalidEntityWarning"));
                result = curveSelector.Evaluate();
                if (result != ErrorStatus.OK)
                    return result;
                if (curveSelector.Selected.ObjectClass.Name == "AcDbLine") break;
            }
            Selected = curveSelector.Selected;
            return ErrorStatus.OK;
        }
        private void startTransaction()
        {
            Database database = HostApplicationServices.WorkingDatabase;
            _tr = database.TransactionManager.StartTransaction();
        }
        private void Evaluate()
        {
            startTransaction();
            using (_tr)
            {
                LineToSplineConverter converter = new LineToSplineConverter(Selected, _tr);
                // Returning before Commit lets the using block dispose the transaction
                // uncommitted, so the spline work is discarded and the line stays.
                if (converter.ToSpline() != ErrorStatus.OK)
                    return;
                spline = converter.Spline;
                // The line is erased only after the spline exists and has joined its groups, all
                // in the same transaction.
                Entity object_to_erase = _tr.GetObject(Selected, OpenMode.ForWrite) as Entity;
                if (object_to_erase != null)
                    object_to_erase.Erase();


                _tr.Commit();
            }
        }
        private void Finalize()
        {

        }
    }
}
