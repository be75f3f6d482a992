// Plays AutoCAD's part for the plug-in: opens a drawing in the stand-in, then does what the dialog's
// bindings and Start button do, as the dialog cannot open here. Picks come from standard input.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Auto_Indexer;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Builds the drawing: two rows of three block references 10 apart (x 0, 10, 20; y 0
            // and -10), each with an attribute NO. The text is blank except "A-" on the middle
            // block of the top row.
            var db = new Database();
            var ids = new List<ObjectId>();
            for (int row = 0; row < 2; row++)
                for (int x = 0; x < 3; x++)
                    ids.Add(AddBlock(db, new Point3d(x * 10, row * -10, 0), row == 0 && x == 1 ? "A-" : ""));
            // Adds a block reference with no attribute and a point, both at x 40, so the run also
            // meets a block without the tag and an entity of another class.
            ids.Add(db.AppendEntity(new BlockReference(new Point3d(40, 0, 0))));
            ids.Add(db.AppendEntity(new DBPoint(new Point3d(40, -10, 0))));
            // Both are needed: User_Handler prompts through the active document's editor, while
            // Attribute_Handler reads and writes in the working database.
            Core.Application.DocumentManager.MdiActiveDocument = new Document(db);
            HostApplicationServices.WorkingDatabase = db;
            Print(db, ids);

            var vm = new autoindex_viewmodel();
            foreach (string arg in args)
            {
                // Each argument is Name=Value, split at the first '=' only, so a value may itself
                // hold '='. For example, Step=2 finds the property Step, and its converter turns
                // "2" into the int 2.
                string[] pair = arg.Split(new[] { '=' }, 2);
                PropertyDescriptor property = TypeDescriptor.GetProperties(vm)[pair[0]];
                // An unknown name or an argument without '=' ends the program before anything is
                // numbered.
                if (property == null || pair.Length < 2)
                {
                    Console.Error.WriteLine("Not a bound property: " + arg);
                    return;
                }
                property.SetValue(vm, property.Converter.ConvertFromInvariantString(pair[1]));
            }
            // Runs as the Start button would, with its prompts reading handles from standard
            // input.
            vm.StartIndex();
            Console.WriteLine();
            Print(db, ids);
        }

        private static ObjectId AddBlock(Database db, Point3d position, string text)
        {
            var br = new BlockReference(position);
            ObjectId id = db.AppendEntity(br);
            br.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "NO", TextString = text });
            return id;
        }

        /// <summary>
        /// Prints one line per id: hex handle, class name, position and each attribute as
        /// TAG="text". An id that is not a block reference is cast to DBPoint, which holds for the
        /// ids built in Main but would throw for any other class.
        /// </summary>
        private static void Print(Database db, List<ObjectId> ids)
        {
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                {
                    DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                    var br = obj as BlockReference;
                    string line = id.Handle + " " + obj.GetType().Name + " " + (br?.Position ?? ((DBPoint)obj).Position);
                    if (br != null)
                        foreach (ObjectId att_id in br.AttributeCollection)
                        {
                            var att = (AttributeReference)tr.GetObject(att_id, OpenMode.ForRead);
                            line += " " + att.Tag + "=\"" + att.TextString + "\"";
                        }
                    Console.WriteLine(line);
                }
                tr.Commit();
            }
        }
    }
}
