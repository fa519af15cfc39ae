// Stand-in for ZWCAD: a plain replacement of the host's ZwSoft.ZwCAD.EditorInput types, not the product.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZwSoft.ZwCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Cancel,
        Error
    }

    public class PromptEntityOptions
    {
        private readonly Dictionary<Type, bool> _allowedClasses = new Dictionary<Type, bool>();

        public PromptEntityOptions(string message)
        {
            Message = message;
        }
        internal string Message { get; }
        internal string RejectMessage { get; private set; }
        public void SetRejectMessage(string message) => RejectMessage = message;
        public void AddAllowedClass(Type type, bool exactMatch) => _allowedClasses[type] = exactMatch;
        internal bool Allows(DBObject obj) => obj is Entity && (_allowedClasses.Count == 0 || _allowedClasses.Any(c => c.Value ? c.Key == obj.GetType() : c.Key.IsInstanceOfType(obj)));
    }

    public class PromptEntityResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId objectId = new ObjectId())
        {
            Status = status;
            ObjectId = objectId;
        }
        public PromptStatus Status { get; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public class SelectionFilter
    {
        public SelectionFilter(TypedValue[] values)
        {
            Values = values;
        }
        internal TypedValue[] Values { get; }
    }

    public class SelectionSet
    {
        private readonly ObjectId[] _ids;

        internal SelectionSet(ObjectId[] ids)
        {
            _ids = ids;
        }
        public ObjectId[] GetObjectIds() => _ids;
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(ObjectId[] ids)
        {
            Status = ids.Length > 0 ? PromptStatus.OK : PromptStatus.Error;
            Value = new SelectionSet(ids);
        }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class Editor
    {
        private readonly Database _database;

        internal Editor(Database database)
        {
            _database = database;
        }
        public void WriteMessage(string message) => Console.Write(message);
        /// <summary>
        /// A hex handle typed on standard input takes the place of a pick and a blank answer
        /// cancels; PickedPoint is never set, unlike ZWCAD, which returns the picked point.
        /// </summary>
        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            WriteMessage(options.Message);
            string answer = Console.ReadLine();
            if (string.IsNullOrWhiteSpace(answer))
                return new PromptEntityResult(PromptStatus.Cancel);
            DBObject obj = long.TryParse(answer.Trim(), NumberStyles.HexNumber, null, out long handle) ? _database.Find(handle) : null;
            if (obj == null || obj.IsErased)
                return new PromptEntityResult(PromptStatus.Error);
            if (!options.Allows(obj))
            {
                WriteMessage(options.RejectMessage);
                return new PromptEntityResult(PromptStatus.Error);
            }
            return new PromptEntityResult(PromptStatus.OK, obj.ObjectId);
        }
        public PromptSelectionResult SelectAll(SelectionFilter filter) => Select(filter, entity => true);
        /// <summary>
        /// Only curves with the start or end point inside the box are chosen; ZWCAD's crossing
        /// window also takes objects that merely pass through it.
        /// </summary>
        public PromptSelectionResult SelectCrossingWindow(Point3d corner1, Point3d corner2, SelectionFilter filter)
        {
            return Select(filter, entity => entity is Curve curve && (Inside(curve.StartPoint, corner1, corner2) || Inside(curve.EndPoint, corner1, corner2)));
        }
        private PromptSelectionResult Select(SelectionFilter filter, Func<Entity, bool> test)
        {
            string[] names = ((string)filter.Values.First(v => v.TypeCode == (int)DxfCode.Start).Value).Split(',');
            var space = (BlockTableRecord)_database.CurrentSpaceId.Object;
            return new PromptSelectionResult(space.Entities.Where(id => !id.Object.IsErased && names.Contains(id.Object.GetType().Name, StringComparer.OrdinalIgnoreCase) && test((Entity)id.Object)).ToArray());
        }
        private static bool Inside(Point3d p, Point3d a, Point3d b) => Between(p.X, a.X, b.X) && Between(p.Y, a.Y, b.Y) && Between(p.Z, a.Z, b.Z);
        private static bool Between(double value, double a, double b) => Math.Min(a, b) <= value && value <= Math.Max(a, b);
    }
}
