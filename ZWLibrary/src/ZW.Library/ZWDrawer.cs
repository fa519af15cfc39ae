/*
 * Adds entities to a block table record, by default the working database's current space, inside a
 * caller's transaction: clones, MText and two-point splines. Every public method ends in one of
 * the two Add methods, which open the space for write, append the entity and register it with the
 * transaction so it is committed or rolled back with it.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.ApplicationServices;

namespace ZWLibrary
{
	public class ZWDrawer
	{
		public static ErrorStatus Clone(Entity entity, out ObjectId result, Transaction tr)
		{
			Database db = ZwSoft.ZwCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
			return ZWDrawer.Clone(entity, out result, tr, db.CurrentSpaceId);


		}
		public static ErrorStatus Clone(Entity entity, out ObjectId result, Transaction tr, ObjectId space)
		{
			try
			{
				// The copy is added as a new object; the source entity is not appended again.
				return ZWDrawer.Add(entity.Clone() as Entity, out result, tr, space);
			}
			catch (System.SystemException e)
			{
				result = ObjectId.Null;
				
				ZWPrinter.Print(e);
				// Only SystemException types are caught here; other exceptions reach the caller.
				return ErrorStatus.InvalidOwnerObject;
			}

		}
		public static ErrorStatus AddMText(string content, Point3d position, out ObjectId marker, Transaction tr, ObjectId space)
		{
			MText mt = new MText()
			{
				Location = position,
				
				Contents = content
			};
			Database db = ZwSoft.ZwCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
			// Uses the current text style of the working database.
			mt.TextStyleId = db.Textstyle;

			return ZWDrawer.Add(mt, out marker,tr,space);
		}
		public static ErrorStatus AddSpline(Point3d P1, Point3d P2, out Spline result, Transaction tr, ObjectId space)
		{
			Point3dCollection fitCurvePoints = new Point3dCollection();
			fitCurvePoints.Add(P1);
			fitCurvePoints.Add(P2);
			Vector3d startTangent = P2 - P1;
			Vector3d endTangent = P2 - P1;
			// Both tangents point from P1 to P2; 4 is the spline order and 0 the fit tolerance.
			result = new Spline(fitCurvePoints, startTangent, endTangent, 4, 0);
			// Drops the fit points and tangents, keeping the spline only as control points.
			result.PurgeFitData();
			return ZWDrawer.Add(result,tr,space);
		}

		public static ErrorStatus Add(Entity entity, Transaction tr, ObjectId space)
		{
			if (space.IsNull)
			{
				space = HostApplicationServices.WorkingDatabase.CurrentSpaceId;
			}

			BlockTableRecord bt = (BlockTableRecord)tr.GetObject(space, OpenMode.ForWrite);
			bt.AppendEntity(entity);
			tr.AddNewlyCreatedDBObject(entity, true);

			return ErrorStatus.OK;
		}
		private static ErrorStatus Add(Entity entity, out ObjectId result, Transaction tr, ObjectId space)
		{
			if (space.IsNull)
			{
				space = HostApplicationServices.WorkingDatabase.CurrentSpaceId;
				
			}

			BlockTableRecord bt = (BlockTableRecord)tr.GetObject(space, OpenMode.ForWrite);
			bt.AppendEntity(entity);
			tr.AddNewlyCreatedDBObject(entity, true);
			// The id exists only after AppendEntity, so it is read last.
			result = entity.ObjectId;
			return ErrorStatus.OK;


		}
	}
}
