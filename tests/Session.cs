/*
 * Test helpers over the stub's working database: they open transactions, add lines through
 * ZWDrawer.Add with a committed transaction, and run an action with the console redirected so
 * typed answers and printed output can be scripted and checked.
 */
using System;
using System.IO;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZWLibrary;

namespace Tests
{
    public static class Session
    {
        public static Transaction StartTransaction() => HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();

        public static Line AddLine(double x1, double y1, double x2, double y2, string layer = "0")
        {
            var line = new Line(new Point3d(x1, y1, 0), new Point3d(x2, y2, 0)) { Layer = layer };
            using (Transaction tr = StartTransaction())
            {
                ZWDrawer.Add(line, tr, ObjectId.Null);
                tr.Commit();
            }
            return line;
        }

        public static string Run(string input, Action action)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // The stub editor reads each answer with Console.ReadLine, so the input holds one line
            // per prompt.
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            action();
            Console.SetOut(console);
            return output.ToString();
        }
    }
}
