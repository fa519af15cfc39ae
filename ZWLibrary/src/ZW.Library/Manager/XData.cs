/*
 * Writes, reads and clears extended data on database objects, keyed by an application name. Save
 * first makes sure the name is in the RegApp table, since xdata may only use registered names,
 * then replaces the object's xdata with the caller's buffer. Overloads without a transaction start
 * one on the active document and commit it; the others work inside the caller's transaction and
 * leave committing to it.
 */
using System;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Colors;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Runtime;

namespace ZWLibrary
{
    public class XData
    {
        public static void Save(ObjectId id, ResultBuffer rb, string AppName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                // The ErrorStatus from the inner call is not passed on.
                Save(id, rb, AppName, tr);
                tr.Commit();
            }
        }

        /// <summary>
        /// Takes ownership of rb: the buffer is disposed after being assigned, so the caller must
        /// not use it afterwards. Its first entry should be the ExtendedDataRegAppName for AppName.
        /// </summary>
        public static ErrorStatus Save(ObjectId id, ResultBuffer rb, string AppName, Transaction tr)
        {


            AddRegAppTableRecord(AppName, tr);

            DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
            if (obj == null)
            {
                return ErrorStatus.NullObjectPointer;
            }

            obj.XData = rb;
            rb.Dispose();
            return ErrorStatus.OK;
        }
        public static ErrorStatus Remove(ObjectId id, string AppName, Transaction tr)
        {


            DBObject obj = tr.GetObject(id, OpenMode.ForWrite);
            if (obj == null)
            {
                return ErrorStatus.NullObjectPointer;
            }

            // An xdata buffer holding only the application name clears that application's data and
            // leaves other applications' xdata in place.
            ResultBuffer rb = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, AppName));

            obj.XData = rb;
            rb.Dispose();
            return ErrorStatus.OK;

        }
        private static void AddRegAppTableRecord(string regAppName, Transaction tr)
        {
            try {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;

                // The table is opened for read and upgraded to write only when the name is
                // missing, so an existing registration causes no write.
                RegAppTable rat = (RegAppTable)tr.GetObject(db.RegAppTableId,OpenMode.ForRead, false); 
                if(!rat.Has(regAppName))
                {
                    rat.UpgradeOpen();
                    RegAppTableRecord ratr = new RegAppTableRecord();
                    ratr.Name = regAppName;
                    rat.Add(ratr);
                    tr.AddNewlyCreatedDBObject(ratr, true);


                }

            }
            catch (System.Exception e)
            {
                // Any failure here is printed and swallowed, so Save goes on to write the xdata.
                ZWPrinter.Print(e);
            }
        }
        private static void AddRegAppTableRecord(string regAppName)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                AddRegAppTableRecord(regAppName, tr);

                tr.Commit();
            }
        }
        public static ResultBuffer Get(ObjectId id, string Label)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                ResultBuffer rb = Get(id, Label, tr);
                tr.Commit();
                return rb;
            }
        }
        public static ResultBuffer Get(ObjectId id, string Label, Transaction tr)
        {
            DBObject obj = tr.GetObject(id, OpenMode.ForRead);

            // Returns null when the object has no xdata for that application name.
            return obj.GetXDataForApplication(Label);
        }
        public static ResultBuffer Get(DBObject obj, string Label)
        {
            return obj.GetXDataForApplication(Label);
        }
    }
}
