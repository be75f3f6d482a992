// Stand-in for AutoCAD's API (Autodesk.AutoCAD.EditorInput): AutoCAD is a host program, not rebuilt
// here. The Editor is the user at AutoCAD's command line, here standard input and output: a prompt
// writes its message and reads one line, an entity's handle (hex) to pick it, handles separated by
// spaces to select them; an empty line or the end of input cancels.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None = 5000, OK = 5100, Cancel = -5002, Error = -5001 }

    public class PromptEntityOptions
    {
        internal readonly List<Tuple<Type, bool>> allowed_classes = new List<Tuple<Type, bool>>();
        internal string reject_message;
        public PromptEntityOptions(string message) { Message = message; }
        public string Message { get; set; }
        public void SetRejectMessage(string message) { reject_message = message; }
        /// <summary>
        /// This stub takes allowed classes at any time, whereas AutoCAD throws unless
        /// SetRejectMessage was called before AddAllowedClass.
        /// </summary>
        public void AddAllowedClass(Type type, bool exactMatch) { allowed_classes.Add(Tuple.Create(type, exactMatch)); }
    }

    public class PromptEntityResult
    {
        internal PromptEntityResult(PromptStatus status, ObjectId id) { Status = status; ObjectId = id; }
        public PromptStatus Status { get; }
        public ObjectId ObjectId { get; }
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
    }

    public class SelectionSet
    {
        private readonly ObjectId[] ids;
        internal SelectionSet(ObjectId[] ids) { this.ids = ids; }
        public ObjectId[] GetObjectIds() { return (ObjectId[])ids.Clone(); }
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus status, SelectionSet value) { Status = status; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    public class Editor
    {
        private readonly Document document;
        internal Editor(Document document) { this.document = document; }

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        public void WriteMessage(string message) { Console.Write(message); }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                string[] handles = Ask(options.Message);
                if (handles.Length == 0) return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null);
                DBObject picked = handles.Length == 1 ? Find(handles[0]) : null;
                if (picked == null) return new PromptEntityResult(PromptStatus.Error, ObjectId.Null);
                if (options.allowed_classes.Count == 0 || options.allowed_classes.Any(c =>
                    c.Item2 ? picked.GetType() == c.Item1 : c.Item1.IsInstanceOfType(picked)))
                    return new PromptEntityResult(PromptStatus.OK, picked.ObjectId);
                WriteMessage(options.reject_message);
            }
        }

        public PromptSelectionResult GetSelection(PromptSelectionOptions options)
        {
            string[] handles = Ask(options.MessageForAdding ?? "\nSelect objects: ");
            if (handles.Length == 0) return new PromptSelectionResult(PromptStatus.Cancel, null);
            ObjectId[] ids = handles.Select(Find).Where(o => o != null).Select(o => o.ObjectId).Distinct().ToArray();
            if (ids.Length == 0) return new PromptSelectionResult(PromptStatus.Error, null);
            return new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        private string[] Ask(string message)
        {
            WriteMessage(message);
            string line = Console.In.ReadLine();
            return (line ?? "").Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>Only entities of the drawing's own can be picked, not attributes.</summary>
        private DBObject Find(string handle)
        {
            long value;
            if (!long.TryParse(handle, System.Globalization.NumberStyles.HexNumber, null, out value)) return null;
            DBObject obj = document.Database.Find(new ObjectId(value));
            return obj is AttributeReference ? null : obj;
        }
    }
}
