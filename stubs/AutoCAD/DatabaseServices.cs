// Stand-in for AutoCAD's API (Autodesk.AutoCAD.DatabaseServices): AutoCAD is a host program, not
// rebuilt here. A Database is a drawing held in memory: its objects stand under their ObjectIds, and
// a host adds them with AppendEntity in place of a drawing file.
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() { return Value.ToString("X"); }
    }

    public struct ObjectId
    {
        private readonly long handle;
        internal ObjectId(long handle) { this.handle = handle; }
        public static ObjectId Null { get { return new ObjectId(0); } }
        public Handle Handle { get { return new Handle(handle); } }
        public static bool operator ==(ObjectId a, ObjectId b) { return a.handle == b.handle; }
        public static bool operator !=(ObjectId a, ObjectId b) { return a.handle != b.handle; }
        public override bool Equals(object obj) { return obj is ObjectId && (ObjectId)obj == this; }
        public override int GetHashCode() { return handle.GetHashCode(); }
    }

    public static class HostApplicationServices
    {
        public static Database WorkingDatabase { get; set; }
    }

    public class Database
    {
        private readonly Dictionary<ObjectId, DBObject> objects = new Dictionary<ObjectId, DBObject>();
        private long next_handle = 0x100;

        public Database() { TransactionManager = new TransactionManager(this); }
        public TransactionManager TransactionManager { get; }

        /// <summary>
        /// AutoCAD's Database has no AppendEntity. There, entities are appended to a block table
        /// record such as model space and registered with the transaction's
        /// AddNewlyCreatedDBObject; this stub stores them in the database directly.
        /// </summary>
        public ObjectId AppendEntity(Entity entity)
        {
            var id = new ObjectId(next_handle++);
            entity.ObjectId = id;
            entity.Database = this;
            entity.IsWriteEnabled = false;
            objects.Add(id, entity);
            return id;
        }

        internal DBObject Find(ObjectId id)
        {
            DBObject obj;
            return objects.TryGetValue(id, out obj) ? obj : null;
        }
    }

    public class TransactionManager
    {
        private readonly Database database;
        internal TransactionManager(Database database) { this.database = database; }
        public Transaction StartTransaction() { return new Transaction(database); }
    }

    /// <summary>Objects opened for write stay writable until the transaction ends.</summary>
    public class Transaction : IDisposable
    {
        private readonly Database database;
        private readonly List<DBObject> opened_for_write = new List<DBObject>();
        internal Transaction(Database database) { this.database = database; }

        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            DBObject obj = database.Find(id);
            if (obj == null) throw new ArgumentException("eUnknownHandle: " + id.Handle);
            if (mode == OpenMode.ForWrite)
            {
                obj.IsWriteEnabled = true;
                opened_for_write.Add(obj);
            }
            return obj;
        }

        /// <summary>
        /// Commit does nothing here, and Dispose only takes write access back, so changes stay
        /// whether or not the transaction commits. In AutoCAD, disposing an uncommitted transaction
        /// aborts it and undoes its changes.
        /// </summary>
        public void Commit() { }

        public void Dispose()
        {
            foreach (DBObject obj in opened_for_write) obj.IsWriteEnabled = false;
            opened_for_write.Clear();
        }
    }

    public abstract class DBObject
    {
        public ObjectId ObjectId { get; internal set; }
        public Database Database { get; internal set; }
        /// <summary>A new object is writable until it is added to a database.</summary>
        public bool IsWriteEnabled { get; internal set; } = true;

        protected void AssertWriteEnabled()
        {
            if (!IsWriteEnabled) throw new InvalidOperationException("eNotOpenForWrite");
        }
    }

    public abstract class Entity : DBObject { }

    public class DBPoint : Entity
    {
        public DBPoint(Point3d position) { Position = position; }
        public Point3d Position { get; }
    }

    public class BlockReference : Entity
    {
        public BlockReference(Point3d position) { Position = position; AttributeCollection = new AttributeCollection(this); }
        public Point3d Position { get; }
        public AttributeCollection AttributeCollection { get; }
    }

    /// <summary>The ObjectIds of a block reference's attributes.</summary>
    public class AttributeCollection : IEnumerable
    {
        private readonly BlockReference owner;
        private readonly List<ObjectId> ids = new List<ObjectId>();
        internal AttributeCollection(BlockReference owner) { this.owner = owner; }

        /// <summary>The block reference must be in a database first.</summary>
        public ObjectId AppendAttribute(AttributeReference attribute)
        {
            ObjectId id = owner.Database.AppendEntity(attribute);
            ids.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() { return ids.GetEnumerator(); }
    }

    public class AttributeReference : Entity
    {
        private string tag;
        private string text_string;
        /// <summary>AutoCAD holds tags in upper case.</summary>
        public string Tag { get { return tag; } set { AssertWriteEnabled(); tag = value.ToUpperInvariant(); } }
        public string TextString { get { return text_string; } set { AssertWriteEnabled(); text_string = value; } }
    }
}
