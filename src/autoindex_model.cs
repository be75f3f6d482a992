/*
 * Numbers a named attribute on block references that the user picks in the drawing. StartIndex
 * asks for one block at a time. StartGroupIndex asks for whole selections and hands each one to
 * process_group, which sorts the blocks by position along a Direction and numbers them in that
 * order; the next number then carries into the following selection. Both modes build each value
 * from the running index, zero-padded to the digit count, and either replace the old value or
 * append to it. The loops end only by returning: on a failed pick or selection, or, in single
 * mode, on a failed write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using User_Functions;
using Block_Functions;
using Autodesk.AutoCAD.Geometry;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Auto_Indexer
{
    /// <summary>
    /// These are the directions group mode sorts along. The view model lists these names for the
    /// user and parses the saved name back, so renaming a member changes which saved values still
    /// parse.
    /// </summary>
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }
    public class autoindex_model
    {
        /// <summary>
        /// Single-pick mode numbers one block per prompt. For example, starting 5, step 2 and
        /// digits 3 write 005, 007 and 009 on three successive picks.
        /// </summary>
        public static void StartIndex(int starting, int step, int digits, string attribute, bool is_overwrite)
        {
            var ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;

            // A blank attribute name stops the command before any prompt, so the user is never
            // asked to pick blocks that cannot be numbered.
            if (String.IsNullOrWhiteSpace(attribute))
            {
                ed.WriteMessage("Attributes is empty.");
                return;
            }

            int curr_index = starting;

            while (true)
            {
                ObjectId selected = ObjectId.Null;
                if (!User_Handler.TryGetEntity("\nPlease select next a block reference",
                    typeof(BlockReference), out selected) || selected == ObjectId.Null)
                {
                    ed.WriteMessage("\nInvalid selection. terminated");
                    return;
                }
                string curr_value = null;
                bool has_curr_value = Attribute_Handler.TryGetAttribute(selected, attribute, out curr_value);

                // PadLeft only pads up to the digit count: 12 with digits 3 gives "012", while
                // 1234 stays "1234".
                string number_idx = curr_index.ToString().PadLeft(digits, '0');
                // When the block already has a value and overwrite is off, the number is appended.
                // An existing "A-" becomes "A-005". Without an existing value, only the number is
                // written.
                if (has_curr_value && !is_overwrite)
                {
                    number_idx = curr_value + number_idx;
                }

                bool is_success = Attribute_Handler.TrySetAttribute(selected, attribute, number_idx);

                if (!is_success)
                {
                    ed.WriteMessage("\nFail to set the attributes. attributes may not exist");
                    return;
                }

                // This line is reached only after a successful write, because a failed write ends
                // the command. No number is used up on a failure.
                curr_index += step;
            }
        }

        /// <summary>
        /// Group mode works on the local copy of starting, which moves forward after each selection
        /// so numbering continues across rows or columns.
        /// </summary>
        public static void StartGroupIndex(int starting, int step, int digits, string attribute, 
            Direction dir, bool is_overwrite)
        {
            var ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;
            if (String.IsNullOrWhiteSpace(attribute))
            {
                ed.WriteMessage("Attributes is empty.");
                return;
            }


            while (true)
            {
                User_Handler.WriteLine("Please Select next row/column of elements : ");
                ObjectId[] selected;
                if (!User_Handler.TrySelectEntities("Please Select next row/column of elements : ", out selected))
                { return; }

                int updated_count = process_group(selected, starting, step, digits, attribute, dir, is_overwrite);

                // The count moves forward by the blocks actually written. With starting 10, step 1
                // and three of four blocks written, the next selection starts at 13, so skipped
                // blocks leave no gap.
                starting += updated_count * step;
            }
        }
        public static void UI_Error(string msg)
        {
            User_Handler.WriteLine(msg);
        }

        /// <summary>
        /// Returns how many blocks received a value. The caller uses that count to advance its
        /// starting number.
        /// </summary>
        private static int process_group(ObjectId[] ids, int starting, int step, int digits, string attribute,
            Direction dir, bool is_overwrite)
        {
            var db = HostApplicationServices.WorkingDatabase;
            var ed = Core.Application.DocumentManager.MdiActiveDocument.Editor;

            int updated_count = 0;

            var elements = new List<Tuple<ObjectId, Point3d>>();
            // The inverted UCS matrix maps WCS positions into the user's current UCS. Left, Right,
            // Up and Down therefore follow the axes on screen, not the world axes.
            var wcs_to_ucs = ed.CurrentUserCoordinateSystem.Inverse();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids) 
                {
                    BlockReference br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
                    // Selected objects that are not block references are dropped here and are
                    // neither ordered nor counted.
                    if (br == null)
                    {
                        continue;
                    }
                    elements.Add(new Tuple<ObjectId, Point3d>(id, br.Position.TransformBy(wcs_to_ucs)));
                }
                tr.Commit();
            }
            List<Tuple<ObjectId,Point3d>> ordered_elems = new List<Tuple<ObjectId,Point3d>>();
            // Right and Left sort only on X, and Up and Down sort only on Y. OrderBy is stable, so
            // blocks with equal coordinates keep their selection order.
            if (dir == Direction.Right)
                ordered_elems = elements.OrderBy(i => i.Item2.X).ToList();
            else if (dir == Direction.Left)
                 ordered_elems = elements.OrderByDescending(i => i.Item2.X).ToList();
            else if (dir == Direction.Up)
                 ordered_elems = elements.OrderBy(i => i.Item2.Y).ToList();
            else if (dir == Direction.Down)
                 ordered_elems = elements.OrderByDescending(i => i.Item2.Y).ToList();
            else
                throw new InvalidOperationException("direction is not valid");

            int curr_index = starting;
            foreach (Tuple<ObjectId, Point3d> ord in ordered_elems)
            {
                ObjectId id = ord.Item1;
                string curr_value = null;
                bool has_curr_value = Attribute_Handler.TryGetAttribute(id, attribute, out curr_value);
                string number_idx = curr_index.ToString().PadLeft(digits, '0');
                if (has_curr_value && !is_overwrite)
                {
                    number_idx = curr_value + number_idx;
                }

                bool is_success = Attribute_Handler.TrySetAttribute(id, attribute, number_idx);

                // A failed write skips this block without using up an index, so the next block
                // receives the same number.
                if (!is_success)
                {
                    ed.WriteMessage("\nAttributes is empty for one instance.");
                    continue;
                }
                curr_index += step;
                updated_count++;
                    
            }
            return updated_count;
            
        }
    }
}
