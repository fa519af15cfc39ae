// Stand-in for ZWCAD: a plain replacement of the host's ZwSoft.ZwCAD.DatabaseServices types, not the product.
using System;
using System.Collections.Generic;
using System.Linq;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }

    public enum DxfCode
    {
        Start = 0,
        ExtendedDataRegAppName = 1001
    }

    public struct ObjectId
    {
        internal ObjectId(DBObject obj)
        {
            Object = obj;
        }
        internal DBObject Object { get; }
        public static ObjectId Null => new ObjectId();
        public bool IsNull => Object == null;
        public RXClass ObjectClass => new RXClass(Object.GetType());
    }

    public class ObjectIdCollection : List<ObjectId>
    {
        public ObjectIdCollection()
        {
        }
        public ObjectIdCollection(ObjectId[] ids) : base(ids)
        {
        }
    }

    public struct Handle
    {
        public Handle(long value)
        {
            Value = value;
        }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value)
        {
            TypeCode = typeCode;
            Value = value;
        }
        public int TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer : List<TypedValue>, IDisposable
    {
        public ResultBuffer(params TypedValue[] values) : base(values)
        {
        }
        public void Dispose()
        {
        }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase => Application.DocumentManager.MdiActiveDocument.Database;
    }

    public class Database
    {
        private readonly Dictionary<long, DBObject> _objects = new Dictionary<long, DBObject>();

        public Database()
        {
            TransactionManager = new TransactionManager(this);
            CurrentSpaceId = Add(new BlockTableRecord());
            RegAppTableId = Add(new RegAppTable());
            Textstyle = Add(new TextStyleTableRecord { Name = "Standard" });
        }
        public TransactionManager TransactionManager { get; }
        public ObjectId CurrentSpaceId { get; }
        public ObjectId RegAppTableId { get; }
        public ObjectId Textstyle { get; }
        /// <summary>
        /// createIfNotFound and identifier are ignored here, so an unknown handle always throws
        /// UnknownHandle; ZWCAD can instead make a new id when createIfNotFound is true.
        /// </summary>
        public ObjectId GetObjectId(bool createIfNotFound, Handle handle, int identifier)
        {
            DBObject obj = Find(handle.Value);
            if (obj == null)
                throw new Runtime.Exception(ErrorStatus.UnknownHandle);
            return obj.ObjectId;
        }
        internal DBObject Find(long handle) => _objects.TryGetValue(handle, out DBObject obj) ? obj : null;
        internal ObjectId Add(DBObject obj)
        {
            obj.Database = this;
            obj.Handle = new Handle(_objects.Count + 1);
            obj.ObjectId = new ObjectId(obj);
            _objects.Add(obj.Handle.Value, obj);
            return obj.ObjectId;
        }
    }

    public class TransactionManager
    {
        private readonly Database _database;

        internal TransactionManager(Database database)
        {
            _database = database;
        }
        public Transaction StartTransaction() => new Transaction(_database);
    }

    public class Transaction : IDisposable
    {
        private readonly Database _database;
        private readonly List<DBObject> _opened = new List<DBObject>();

        internal Transaction(Database database)
        {
            _database = database;
        }
        /// <summary>
        /// A null id gives null here, and erased objects open whatever openErased says; ZWCAD
        /// throws in both cases.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased = false)
        {
            DBObject obj = id.Object;
            if (obj != null)
            {
                obj.IsWriteEnabled |= mode == OpenMode.ForWrite;
                _opened.Add(obj);
            }
            return obj;
        }
        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (add && obj.ObjectId.IsNull)
                _database.Add(obj);
        }
        /// <summary>
        /// Commit does nothing and Dispose only clears write access, so changes stay even without
        /// Commit; in ZWCAD, disposing an uncommitted transaction aborts its changes.
        /// </summary>
        public void Commit()
        {
        }
        public void Dispose() => _opened.ForEach(obj => obj.IsWriteEnabled = false);
    }

    public abstract class DBObject
    {
        private Dictionary<string, TypedValue[]> _xdata = new Dictionary<string, TypedValue[]>();
        private List<ObjectId> _reactors = new List<ObjectId>();

        internal Database Database { get; set; }
        public ObjectId ObjectId { get; internal set; }
        public ObjectId Id => ObjectId;
        public Handle Handle { get; internal set; }
        public bool IsErased { get; private set; }
        public bool IsWriteEnabled { get; internal set; }
        public ResultBuffer XData
        {
            set
            {
                var table = (RegAppTable)Database.RegAppTableId.Object;
                var sections = new List<List<TypedValue>>();
                foreach (TypedValue typedValue in value)
                {
                    if (typedValue.TypeCode == (int)DxfCode.ExtendedDataRegAppName)
                        sections.Add(new List<TypedValue>());
                    sections.Last().Add(typedValue);
                }
                foreach (List<TypedValue> section in sections)
                {
                    string name = (string)section[0].Value;
                    if (!table.Has(name))
                        throw new Runtime.Exception(ErrorStatus.RegAppIdNotFound);
                    if (section.Count == 1)
                        _xdata.Remove(name);
                    else
                        _xdata[name] = section.ToArray();
                }
            }
        }
        public ResultBuffer GetXDataForApplication(string application) => _xdata.TryGetValue(application, out TypedValue[] section) ? new ResultBuffer(section) : null;
        /// <summary>
        /// Erasing needs no write access here; ZWCAD throws unless the object is open for write.
        /// </summary>
        public void Erase() => IsErased = true;
        public void UpgradeOpen()
        {
            if (IsWriteEnabled)
                throw new Runtime.Exception(ErrorStatus.WasOpenForWrite);
            IsWriteEnabled = true;
        }
        public ObjectIdCollection GetPersistentReactorIds() => new ObjectIdCollection(_reactors.ToArray());
        internal void AddPersistentReactor(ObjectId id) => _reactors.Add(id);
        public object Clone()
        {
            var copy = (DBObject)MemberwiseClone();
            copy.ObjectId = ObjectId.Null;
            copy.Handle = new Handle();
            copy._xdata = new Dictionary<string, TypedValue[]>(_xdata);
            copy._reactors = new List<ObjectId>();
            return copy;
        }
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get; set; } = "0";
        public Color Color { get; set; } = new Color(256);
        public void SetPropertiesFrom(Entity entity)
        {
            Layer = entity.Layer;
            Color = entity.Color;
        }
    }

    public abstract class Curve : Entity
    {
        internal abstract Point3d[] Points { get; }
        public Point3d StartPoint => Points.First();
        public Point3d EndPoint => Points.Last();
        public double GetDistAtPoint(Point3d point)
        {
            double distance = 0;
            for (int i = 1; i < Points.Length; i++)
            {
                double segment = Points[i - 1].DistanceTo(Points[i]);
                double along = Points[i - 1].DistanceTo(point);
                if (Math.Abs(along + point.DistanceTo(Points[i]) - segment) < 1e-9)
                    return distance + along;
                distance += segment;
            }
            throw new Runtime.Exception(ErrorStatus.InvalidInput);
        }
    }

    public class Line : Curve
    {
        public Line(Point3d start, Point3d end)
        {
            Points = new[] { start, end };
        }
        internal override Point3d[] Points { get; }
    }

    public class Spline : Curve
    {
        /// <summary>
        /// Tangents, order and tolerance are ignored and the fit points are kept as straight
        /// segments, so lengths and distances are those of a polyline, not of ZWCAD's fitted curve.
        /// </summary>
        public Spline(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, int order, double fitTolerance)
        {
            Points = fitPoints.ToArray();
        }
        internal override Point3d[] Points { get; }
        public void PurgeFitData()
        {
        }
    }

    public class MText : Entity
    {
        public Point3d Location { get; set; }
        public string Contents { get; set; }
        public ObjectId TextStyleId { get; set; }
    }

    public class Group : DBObject
    {
        public Group(string name)
        {
            Name = name;
        }
        public string Name { get; }
        public void Append(ObjectId id) => id.Object.AddPersistentReactor(ObjectId);
    }

    public class BlockTableRecord : DBObject
    {
        internal List<ObjectId> Entities { get; } = new List<ObjectId>();

        /// <summary>
        /// The owning record need not be open for write here, unlike ZWCAD, which throws.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            Entities.Add(Database.Add(entity));
            return entity.ObjectId;
        }
    }

    public class RegAppTable : DBObject
    {
        private readonly HashSet<string> _names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public bool Has(string name) => _names.Contains(name);
        public ObjectId Add(RegAppTableRecord record)
        {
            _names.Add(record.Name);
            return Database.Add(record);
        }
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
    }

    public class RegAppTableRecord : SymbolTableRecord
    {
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
    }
}
