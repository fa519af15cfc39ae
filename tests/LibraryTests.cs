/*
 * Unit tests for the helper classes of the Library and ZWLibrary namespaces, run against the stub
 * CAD database. Each test draws what it needs with Session.AddLine into the one working database
 * that all tests share, then opens a transaction and checks the status codes, ids and values the
 * helpers return. In the cases tested, failures are expected to come back as status codes, null
 * ids or a zero length rather than as exceptions, and the string helpers must give fixed results
 * for short inputs.
 */
using Library;
using Xunit;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;
using ZWLibrary;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Objects added through this database stay there for later tests, since the stub keeps one
        /// static document.
        /// </summary>
        private static Database Db => HostApplicationServices.WorkingDatabase;

        [Fact]
        public void XDataSaveGetRemove()
        {
            ObjectId id = Session.AddLine(0, 0, 1, 0).Id;
            // The 1001 entry comes first because the stub's XData setter starts a new section at
            // each 1001 code and takes the application name from that section's first value.
            var values = new[] { new TypedValue(1001, "JALREVEL"), new TypedValue(1000, "wall"), new TypedValue(1040, 2.5) };
            XData.Save(id, new ResultBuffer(values), "JALREVEL");
            // Get is expected to give back the whole section, name entry included, exactly as
            // saved.
            Assert.Equal(values, XData.Get(id, "JALREVEL"));
            using (Transaction tr = Session.StartTransaction())
            {
                // Save is expected to have registered the application name, as the stub rejects
                // XData for unregistered names.
                Assert.True(((RegAppTable)tr.GetObject(Db.RegAppTableId, OpenMode.ForRead)).Has("JALREVEL"));
                Assert.Equal(ErrorStatus.OK, XData.Remove(id, "JALREVEL", tr));
                Assert.Null(XData.Get(id, "JALREVEL", tr));
                // A null id must give NullObjectPointer as a status rather than throw.
                Assert.Equal(ErrorStatus.NullObjectPointer, XData.Save(ObjectId.Null, new ResultBuffer(values), "JALREVEL", tr));
            }
        }

        [Fact]
        public void FromHandleGivesTheIdOrPrintsTheError()
        {
            Line line = Session.AddLine(0, 0, 1, 0);
            // Handle.ToString gives hex (a handle of 26 prints as 1A), so the text must round-trip
            // to the same id.
            Assert.Equal(line.Id, ObjectIdFactory.FromHandle(line.Handle.ToString()));
            // The input is empty because nothing is read; the console output is captured to check
            // that the failure was reported with its exception type while a null id came back.
            string output = Session.Run("", () => Assert.True(ObjectIdFactory.FromHandle("not hex").IsNull));
            Assert.Contains("FormatException", output);
        }

        [Fact]
        public void CurveLength()
        {
            Line line = Session.AddLine(0, 0, 3, 4);
            using (Transaction tr = Session.StartTransaction())
            {
                // A 3-4-5 right triangle: from (0,0) to (3,4) is 5 long, compared to nine decimal
                // places.
                Assert.Equal(5, CurveReader.Length(line.Id, tr), 9);
                Assert.Equal(5, line.Length(), 9);
                // The Standard text style record is not a curve, so the expected length is 0.
                Assert.Equal(0, CurveReader.Length(Db.Textstyle, tr));
            }
        }

        [Fact]
        public void DrawerAddsTextAndClones()
        {
            Line line = Session.AddLine(20, 0, 21, 0, "Walls");
            using (Transaction tr = Session.StartTransaction())
            {
                ObjectId textId, copyId;
                // With ObjectId.Null as the last argument the text is expected to land in the
                // current space, where SelectAll then finds it, using the database's Standard text
                // style.
                Assert.Equal(ErrorStatus.OK, ZWDrawer.AddMText("Note", new Point3d(1, 2, 0), out textId, tr, ObjectId.Null));
                var text = (MText)tr.GetObject(textId, OpenMode.ForRead);
                Assert.Equal("Note", text.Contents);
                Assert.Equal(Db.Textstyle, text.TextStyleId);
                // Type code 0 is DxfCode.Start; the stub compares its comma-separated names with
                // class names ignoring case, so "MText" matches.
                Assert.Contains(textId, Application.DocumentManager.MdiActiveDocument.Editor.SelectAll(new SelectionFilter(new[] { new TypedValue(0, "MText") })).Value.GetObjectIds());

                // The clone must get its own id while keeping the end point and the "Walls" layer.
                Assert.Equal(ErrorStatus.OK, ZWDrawer.Clone(line, out copyId, tr));
                var copy = (Line)tr.GetObject(copyId, OpenMode.ForRead);
                Assert.NotEqual(line.Id, copyId);
                Assert.Equal(line.EndPoint, copy.EndPoint);
                Assert.Equal("Walls", copy.Layer);

                // Giving the line's own id as the last argument must fail with InvalidOwnerObject
                // and leave the out id null.
                Assert.Equal(ErrorStatus.InvalidOwnerObject, ZWDrawer.Clone(line, out copyId, tr, line.Id));
                Assert.True(copyId.IsNull);
            }
        }

        [Fact]
        public void StringHelpers()
        {
            Assert.Equal(new[] { "ab", "cd", "ef" }, "abcdef".Split(2));
            // An odd length leaves a shorter last piece: 5 characters in twos give ab, cd, e.
            Assert.Equal(new[] { "ab", "cd", "e" }, "abcde".Split(2));
            Assert.True("".IsEmpty());
            Assert.False("a".IsEmpty());
            Assert.Equal("cba", "abc".Reverse());
            // 1234.5678 to 2 decimals rounds to 1234.57, and the given separator takes the place
            // of the point.
            Assert.Equal("1234,57", UI_String.Rtos(1234.5678, ",", 2));
        }
    }
}
