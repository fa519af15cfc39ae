/*
 * Collects ids of curve entities through the active editor, either by a crossing window or from
 * the whole drawing, using an entity-type filter. A point with a tolerance becomes a window, which
 * passes with the type filter into the crossing selection.
 */
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZWLibrary
{
    public class SSGet
    {
        internal static ObjectIdCollection GetCurves(Point3d Position, double precision)
        {
            // Example: position (10,10,0) and precision 2 give corners (8,8,-2) and (12,12,2), a
            // box of side 4.
            var offset = new Vector3d(1, 1, 1) * precision;
            var p1 = Position - offset;
            var p2 = Position + offset;
            return GetCurves(p1, p2);
        }
        internal static ObjectIdCollection GetCurves(Point3d p1, Point3d p2)
        {
            TypedValue[] tValue = new TypedValue[1];
            // DxfCode.Start matches the entity type name, and the comma list accepts any of these
            // types.
            tValue.SetValue(new TypedValue((int)DxfCode.Start, "ARC,CIRCLE,ELLIPSE,LINE,LWPOLYLINE,POLYLINE,SPLINE"), 0);
            SelectionFilter Filter = new SelectionFilter(tValue);

            return WindowByFilter(p1, p2, Filter);

        }
        internal static ObjectIdCollection WindowByFilter(Point3d p1, Point3d p2, SelectionFilter filter)
        {
            PromptSelectionResult pSetRes = Application.DocumentManager.MdiActiveDocument.Editor.SelectCrossingWindow(p1, p2,  filter);
            // A failed or empty selection yields an empty collection, not null.
            if (pSetRes.Status == PromptStatus.OK)
                return new ObjectIdCollection(pSetRes.Value.GetObjectIds());
            return new ObjectIdCollection();
        }
        internal static ObjectIdCollection ByFilter(SelectionFilter filter)
        {
            // Selects from the whole drawing, with no window limit.
            PromptSelectionResult pSetRes = Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(filter);
            if (pSetRes.Status == PromptStatus.OK)
                return new ObjectIdCollection(pSetRes.Value.GetObjectIds());
            return new ObjectIdCollection();
        }




    }
}
