/*
 * Measures a curve's length as the distance along it to its end point, by id within a caller's
 * transaction or on an already open curve.
 */
using System;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public static class CurveReader
    {
        public static Double Length(ObjectId id, Transaction tr)
        {
            Curve curve = tr.GetObject(id, OpenMode.ForRead) as Curve;
            // Objects that are not curves give a length of 0.
            if (curve == null)
                return 0;
            Point3d endPt = curve.EndPoint;

            return curve.GetDistAtPoint(endPt);
        }

        public static Double Length(this Curve c)
        {
            Point3d endPt = c.EndPoint;
            return c.GetDistAtPoint(endPt);
        }


    }
}
