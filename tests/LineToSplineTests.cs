/*
 * Drives the line-to-spline command end to end: Session.Run feeds typed handles as console answers
 * to its prompts and captures what it prints. The tests then check the drawing: a converted line
 * is erased and replaced by a spline with the same ends, layer and groups, while wrong picks leave
 * the line alone. Each test draws at its own y so the point searches meet only its own curves.
 */
using Utilities.LineToSpline;
using Xunit;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace Tests
{
    public class LineToSplineTests
    {
        private const string Prompt = "\nSelect the line to convert to a spline: ";

        /// <summary>
        /// The group is added to the database before Append, so it has an id to record as a reactor
        /// on the line; its name uses the line's handle to stay unique.
        /// </summary>
        private static Group AddGroup(Line line)
        {
            var group = new Group("G" + line.Handle);
            using (Transaction tr = Session.StartTransaction())
            {
                tr.AddNewlyCreatedDBObject(group, true);
                group.Append(line.Id);
                tr.Commit();
            }
            return group;
        }

        private static ObjectIdCollection CurvesAt(Point3d point) => SSGet.GetCurves(point, 0.1);

        [Fact]
        public void LineBecomesSplineWithItsEndsLayerAndGroups()
        {
            Line line = Session.AddLine(0, 100, 10, 100, "Walls");
            Group group = AddGroup(line);
            // One answer, the line's handle, for the single prompt; the output must be just that
            // prompt.
            string output = Session.Run(line.Handle + "\n", LineToSpline_cmd.Run);
            Assert.Equal(Prompt, output);
            Assert.True(line.IsErased);
            using (Transaction tr = Session.StartTransaction())
            {
                // Exactly one curve should remain at the old start point, the erased line no
                // longer counting.
                var spline = (Spline)tr.GetObject(Assert.Single(CurvesAt(line.StartPoint)), OpenMode.ForRead);
                Assert.Equal(line.StartPoint, spline.StartPoint);
                Assert.Equal(line.EndPoint, spline.EndPoint);
                Assert.Equal("Walls", spline.Layer);
                // The spline must belong to the line's group.
                Assert.Equal(new[] { group.Id }, GroupReader.GetGroups(spline.Id, tr));
            }
        }

        [Fact]
        public void WrongPicksAskAgainAndAnEmptyAnswerCancels()
        {
            Line line = Session.AddLine(0, 200, 10, 200);
            Group group = AddGroup(line);
            Spline spline;
            using (Transaction tr = Session.StartTransaction())
            {
                ZWDrawer.AddSpline(new Point3d(0, 300, 0), new Point3d(5, 300, 0), out spline, tr, ObjectId.Null);
            }
            // Three answers: a group handle, which must be rejected with a message, a spline's
            // handle, which must be asked again without one, and a blank line, which cancels.
            string output = Session.Run(group.Handle + "\n" + spline.Handle + "\n\n", LineToSpline_cmd.Run);
            Assert.Equal(Prompt + "\nThe object selected cannot be converted to a spline." + Prompt + Prompt, output);
            Assert.False(line.IsErased);
            // The line must be untouched and still the only curve there; the spline at y 300 lies
            // far away.
            Assert.Equal(new ObjectIdCollection { line.Id }, CurvesAt(line.StartPoint));
        }
    }
}
