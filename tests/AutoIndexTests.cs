/*
 * Tests the auto-indexing view model against the in-memory drawing of the stubs. Each test builds
 * block references, types its picks as lines of hex handles, runs StartIndex and reads the NO
 * attribute back. With StartingIndex 5, Step 2 and Digits 3 the numbers run 005, 007, 009, so each
 * expected string shows which place an entity took. A run that stops early leaves its later lines
 * unread, and Start hands them back, which lets a test show that nothing more was asked. Messages
 * to the user are caught from standard output.
 */
using System;
using System.IO;
using System.Linq;
using Auto_Indexer;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;
using Core = Autodesk.AutoCAD.ApplicationServices.Core;

namespace Tests
{
    /// <summary>
    /// Each test opens a drawing of its own in the stand-in and drives the view model as the
    /// dialog's Start button does; the picks are the lines of standard input.
    /// </summary>
    public class AutoIndexTests
    {
        private readonly Database db = new Database();
        private readonly StringWriter output = new StringWriter();

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh drawing. The
        /// active document, working database and console are static, so each constructor sets them
        /// again.
        /// </summary>
        public AutoIndexTests()
        {
            Core.Application.DocumentManager.MdiActiveDocument = new Document(db);
            HostApplicationServices.WorkingDatabase = db;
            // Output is captured so tests can look for the messages written to the command line.
            Console.SetOut(output);
        }

        /// <summary>A block reference with an attribute NO, or none when text is null.</summary>
        private ObjectId Block(double x, double y, string text = "")
        {
            var br = new BlockReference(new Point3d(x, y, 0));
            ObjectId id = db.AppendEntity(br);
            if (text != null)
                br.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "NO", TextString = text });
            return id;
        }

        private string Text(ObjectId id)
        {
            string value;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var br = (BlockReference)tr.GetObject(id, OpenMode.ForRead);
                // Single throws unless the block has exactly one attribute, so Text only reads
                // blocks made with non-null text.
                value = br.AttributeCollection.Cast<ObjectId>()
                    .Select(a => ((AttributeReference)tr.GetObject(a, OpenMode.ForRead)).TextString).Single();
            }
            return value;
        }

        private static string Pick(params ObjectId[] ids)
        {
            // Handles are written in hex, as the stub editor parses them. One call makes one input
            // line, either a single pick or a selection set.
            return string.Join(" ", ids.Select(i => i.Handle));
        }

        private static autoindex_viewmodel Dialog(bool row_column, string direction = "Right", bool overwrite = true)
        {
            // StartingIndex 5, Step 2 and Digits 3 give 005, 007, 009 and so on.
            return new autoindex_viewmodel
            {
                TargetAttribute = "NO", StartingIndex = 5, Step = 2, Digits = 3,
                Auto_Index_Checked = row_column, Selected_Direction = direction, IsOverwrite = overwrite
            };
        }

        /// <summary>Presses Start with these lines typed; returns what was left unread.</summary>
        private static string Start(autoindex_viewmodel vm, params string[] lines)
        {
            // Lines are joined with newlines. A trailing "" ends the text with a newline, so the
            // next read meets end of input, which cancels as an empty line does.
            Console.SetIn(new StringReader(string.Join("\n", lines)));
            vm.StartIndex();
            // Whatever the run did not ask for stays in the reader, so an empty result means every
            // line was read.
            return Console.In.ReadToEnd();
        }

        [Fact]
        public void SinglePick_NumbersEachPickUntilCancelled()
        {
            ObjectId a = Block(0, 0), b = Block(10, 0), c = Block(20, 0);

            // c is picked first and gets 005, and a is picked second and gets 007. b is never
            // picked and keeps its blank text.
            Start(Dialog(false), Pick(c), Pick(a), "");

            Assert.Equal(new[] { "007", "", "005" }, new[] { Text(a), Text(b), Text(c) });
        }

        [Fact]
        public void SinglePick_KeepsOldTextAsPrefixWhenOverwriteIsOff_AndRejectsNonBlocks()
        {
            ObjectId a = Block(0, 0, "A-");
            ObjectId point = db.AppendEntity(new DBPoint(new Point3d(5, 5, 0)));
            var vm = Dialog(false, overwrite: false);
            // A lower-case tag still finds NO. With overwrite off, the old text "A-" stays in
            // front of 005.
            vm.TargetAttribute = "no";

            // The point is rejected with the reject message and the prompt asks again, so the next
            // line picks a.
            Start(vm, Pick(point), Pick(a), "");

            Assert.Equal("A-005", Text(a));
            Assert.Contains("The entity is not a BlockReference.", output.ToString());
        }

        [Fact]
        public void SinglePick_EndsAtFailedWrite_AndAsksNothingForBlankAttribute()
        {
            ObjectId a = Block(0, 0), no_attribute = Block(10, 0, null);

            // The block without the attribute fails the write and the run ends there. Pick(a) is
            // returned unread, and a keeps its blank text.
            Assert.Equal(Pick(a), Start(Dialog(false), Pick(no_attribute), Pick(a)));
            Assert.Equal("", Text(a));
            Assert.Contains("Fail to set the attributes", output.ToString());

            var vm = Dialog(false);
            // A blank tag stops the run before any prompt, so the whole input comes back unread.
            vm.TargetAttribute = " ";
            Assert.Equal(Pick(a), Start(vm, Pick(a)));
            Assert.Contains("Attributes is empty.", output.ToString());
        }

        [Fact]
        public void RowColumn_OrdersEachSetAlongTheDirection_AndContinuesTheCount()
        {
            ObjectId a = Block(0, 0), b = Block(10, 0), c = Block(20, 0);
            ObjectId d = Block(0, -10), e = Block(10, -10);

            // Left numbers each set from highest X to lowest: c (20) gets 005, b 007 and a 009.
            // The second set continues at 011 with e (10), then 013 for d (0).
            Start(Dialog(true, "Left"), Pick(a, c, b), Pick(d, e), "");

            Assert.Equal(new[] { "009", "007", "005", "013", "011" },
                new[] { Text(a), Text(b), Text(c), Text(d), Text(e) });
        }

        [Fact]
        public void RowColumn_FollowsTheCurrentUcs()
        {
            // The UCS is turned a quarter left: its X axis is the world's Y axis.
            Core.Application.DocumentManager.MdiActiveDocument.Editor.CurrentUserCoordinateSystem =
                new Matrix3d(new double[] { 0, -1, 0, 100, 1, 0, 0, 50, 0, 0, 1, 0, 0, 0, 0, 1 });
            // The matrix maps UCS to world: world X = 100 - UCS Y and world Y = 50 + UCS X, so UCS
            // X = world Y - 50. That gives low -50, middle -40, high -30. By world X the order
            // would be middle, low, high, so 005, 007, 009 for low, middle, high shows the sort
            // runs on UCS X.
            ObjectId low = Block(0, 0), middle = Block(-5, 10), high = Block(5, 20);

            Start(Dialog(true, "Right"), Pick(high, low, middle), "");

            Assert.Equal(new[] { "005", "007", "009" }, new[] { Text(low), Text(middle), Text(high) });
        }

        [Fact]
        public void RowColumn_SkipsNonBlocksAndBlocksWithoutTheAttribute_WithoutUsingANumber()
        {
            ObjectId a = Block(0, 0), no_attribute = Block(10, 0, null), b = Block(20, 0), c = Block(0, -10);
            ObjectId point = db.AppendEntity(new DBPoint(new Point3d(15, 0, 0)));

            // The point and the block without NO are dropped from the first set without taking a
            // number. a (x 0) gets 005 and b (x 20) 007, and c in the second set gets 009.
            Start(Dialog(true, "Right"), Pick(b, point, no_attribute, a), Pick(c), "");

            Assert.Equal(new[] { "005", "007", "009" }, new[] { Text(a), Text(b), Text(c) });
        }

        [Fact]
        public void RowColumn_WithUnknownDirection_RunsNothing()
        {
            ObjectId a = Block(0, 0);

            // An unknown direction stops the run before any prompt, so the pick comes back unread
            // and a stays blank.
            Assert.Equal(Pick(a), Start(Dialog(true, "Diagonal"), Pick(a)));
            Assert.Equal("", Text(a));
            Assert.Contains("Direction is not propertly set", output.ToString());
        }

        [Fact]
        public void Settings_CarryTheFieldsOver_AndABlankDirectionBecomesRight()
        {
            var vm = new autoindex_viewmodel { TargetAttribute = "TAG", StartingIndex = 3, Step = 4, Digits = 2 };
            vm.Auto_Index_Checked = true;
            vm.Selected_Direction = "Down";
            // Reload drops the in-memory values and reads the stored settings again. The values
            // that carry over to the next view model must therefore have been saved, not just held
            // in memory.
            Auto_Indexer.Properties.Settings.Default.Reload();

            var next = new autoindex_viewmodel();
            Assert.Equal(new object[] { "TAG", 3, 4, 2, true, "Down" }, new object[] {
                next.TargetAttribute, next.StartingIndex, next.Step, next.Digits, next.Auto_Index_Checked, next.Selected_Direction });

            // A blank direction set on one view model comes back as Right in a new one.
            next.Selected_Direction = " ";
            Assert.Equal("Right", new autoindex_viewmodel().Selected_Direction);
        }
    }
}
