// Stand-in for ZWCAD: a plain replacement of the host's ZwSoft.ZwCAD.ApplicationServices types, not the product.
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;

namespace ZwSoft.ZwCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }

    public class DocumentCollection
    {
        /// <summary>
        /// Always one fixed document here; in ZWCAD the active document follows the drawing the
        /// user makes active.
        /// </summary>
        public Document MdiActiveDocument { get; } = new Document(new Database());
    }

    public class Document
    {
        internal Document(Database database)
        {
            Database = database;
            Editor = new Editor(database);
        }
        public Database Database { get; }
        public Editor Editor { get; }
        public TransactionManager TransactionManager
        {
            get { return Database.TransactionManager; }
        }
    }
}
