// Stand-in for ZWCAD: the host's part, which loads plug-ins and reads commands from standard input; not the product.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.Runtime;

namespace ZwSoft.ZwCAD
{
    public static class Host
    {
        private static readonly Dictionary<string, MethodInfo> Commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);

        public static void Main(string[] args)
        {
            var applications = new List<IExtensionApplication>();
            foreach (Type type in args.SelectMany(path => Assembly.LoadFrom(path).GetTypes()))
            {
                if (typeof(IExtensionApplication).IsAssignableFrom(type) && !type.IsAbstract)
                    applications.Add((IExtensionApplication)Activator.CreateInstance(type));
                // Only public static methods become commands here; ZWCAD also accepts instance
                // command methods.
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    foreach (CommandMethodAttribute command in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                        Commands[command.GlobalName] = method;
                }
            }
            applications.ForEach(application => application.Initialize());
            Console.Write("Command: ");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    Execute(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch (System.Exception e)
                {
                    Console.WriteLine((e.InnerException ?? e).Message);
                }
                Console.Write("Command: ");
            }
            Console.WriteLine();
            applications.ForEach(application => application.Terminate());
        }

        private static void Execute(string[] words)
        {
            if (words.Length == 0)
                return;
            Database db = HostApplicationServices.WorkingDatabase;
            var space = (BlockTableRecord)db.CurrentSpaceId.Object;
            switch (words[0].ToUpperInvariant())
            {
                // LINE, GROUP and LIST here read all their arguments from one command line and
                // print handles or a one-line summary, unlike ZWCAD's commands of these names,
                // which prompt interactively.
                case "LINE":
                    var line = new Line(ParsePoint(words[1]), ParsePoint(words[2]));
                    if (words.Length > 3)
                        line.Layer = words[3];
                    space.AppendEntity(line);
                    Console.WriteLine(line.Handle);
                    break;
                case "GROUP":
                    var group = new Group(words[1]);
                    db.Add(group);
                    foreach (string handle in words.Skip(2))
                        group.Append(db.GetObjectId(false, new Handle(Convert.ToInt64(handle, 16)), 0));
                    Console.WriteLine(group.Handle);
                    break;
                case "LIST":
                    foreach (var entity in space.Entities.Select(id => (Entity)id.Object).Where(e => !e.IsErased))
                    {
                        var curve = entity as Curve;
                        var groups = entity.GetPersistentReactorIds().Select(id => id.Object).OfType<Group>().Select(g => g.Name);
                        Console.WriteLine("{0} {1} layer={2} start={3} end={4} groups={5}", entity.Handle, entity.ObjectId.ObjectClass.Name, entity.Layer, curve?.StartPoint, curve?.EndPoint, string.Join(",", groups));
                    }
                    break;
                default:
                    if (!Commands.ContainsKey(words[0]))
                        throw new ArgumentException("Unknown command \"" + words[0] + "\".");
                    Commands[words[0]].Invoke(null, null);
                    break;
            }
        }

        private static Point3d ParsePoint(string text)
        {
            double[] c = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(c[0], c[1], c[2]);
        }
    }
}
