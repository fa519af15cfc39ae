/*
 * Finds the groups an entity belongs to by following its persistent reactors, which a group
 * attaches to each member, and keeping only the reactor objects that are groups.
 */
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWLibrary
{
    public class GroupReader
    {
        public static ObjectIdCollection GetGroups(ObjectId id, Transaction trans)
        {


            // The id must name an entity, since the cast yields null for any other object.
            return GetGroups(trans.GetObject(id, OpenMode.ForRead) as Entity, trans);
        }

        public static ObjectIdCollection GetGroups(Entity Ent, Transaction trans)
        {
            ObjectIdCollection Collect = new ObjectIdCollection();
            ObjectIdCollection ColIDs = Ent.GetPersistentReactorIds();
            // An entity without reactors yields an empty collection rather than null.
            if (ColIDs == null)
                return Collect;

            foreach (ObjectId ID in ColIDs)
            {

                DBObject obj = trans.GetObject(ID, (OpenMode.ForRead), false);
                if (obj is Group)
                {
                    Collect.Add(obj.ObjectId);

                }
            }
            return Collect;
        }
    }
}
