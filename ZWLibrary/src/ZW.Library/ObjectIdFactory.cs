/*
 * Turns a hexadecimal handle string such as "1A" (handle 26) into the matching object id in the
 * working database, printing the error and returning ObjectId.Null if parsing or lookup throws.
 */
using System;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public class ObjectIdFactory
    {
        public static ObjectId FromHandle(String handle)
        {
            Database db = HostApplicationServices.WorkingDatabase;

            try
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Handle h = new Handle(Convert.ToInt64(handle, 16));

                    ObjectId oId = db.GetObjectId(false, h, 0);
                    tr.Commit();
                    return oId;
                }
            }
            catch (Exception e)
            {
                ZWPrinter.Print(e);
            }
            return ObjectId.Null;
        }
    }
}
