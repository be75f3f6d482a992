using System;
using Autodesk.AutoCAD.DatabaseServices;

namespace Block_Functions
{
    /// <summary>
    /// Reads and writes the attributes of block references in the working database, each call in
    /// its own transaction.
    /// </summary>
    public static class Attribute_Handler
    {
        /// <summary>
        /// False when the entity is no block reference or has no attribute of that tag.
        /// </summary>
        public static bool TryGetAttribute(ObjectId id, string tag, out string value)
        {
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                AttributeReference attribute = find_attribute(tr, id, tag, OpenMode.ForRead);
                value = attribute?.TextString;
                tr.Commit();
                return attribute != null;
            }
        }

        public static bool TrySetAttribute(ObjectId id, string tag, string value)
        {
            using (Transaction tr = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                AttributeReference attribute = find_attribute(tr, id, tag, OpenMode.ForWrite);
                if (attribute != null)
                {
                    attribute.TextString = value;
                }
                tr.Commit();
                return attribute != null;
            }
        }

        /// <summary>
        /// Tags compare without regard to case, as AutoCAD holds them in upper case.
        /// </summary>
        private static AttributeReference find_attribute(Transaction tr, ObjectId id, string tag, OpenMode mode)
        {
            BlockReference br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
            if (br == null)
            {
                return null;
            }
            foreach (ObjectId attribute_id in br.AttributeCollection)
            {
                var attribute = (AttributeReference)tr.GetObject(attribute_id, OpenMode.ForRead);
                if (String.Equals(attribute.Tag, tag, StringComparison.OrdinalIgnoreCase))
                {
                    return (AttributeReference)tr.GetObject(attribute_id, mode);
                }
            }
            return null;
        }
    }
}
