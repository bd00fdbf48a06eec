/*
 * Wraps Word's late-bound WordBasic object and reads its IsAutosaveEvent value, reporting false
 * whenever that value cannot be obtained.
 */
namespace ManagedOffice
{
    using System;

    public class ManagedWordBasic : ManagedObject
    {
        public ManagedWordBasic(object comObject)
            : base(comObject)
        {
        }

        public object ManagedObject => InnerObject;

        public bool IsAutosaveEvent
        {
            get
            {
                try
                {
                    // Late binding through dynamic resolves the member at run time;
                    // Convert.ToBoolean turns any non-zero number into true, so -1 gives true and
                    // 0 gives false, and any exception from lookup or conversion falls to the
                    // catch and yields false.
                    dynamic func = this.ManagedObject;
                    return Convert.ToBoolean(func.IsAutosaveEvent);
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
