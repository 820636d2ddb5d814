/*
 * Abstract serializable base for portal actions whose subclasses supply the synchronous Execute
 * body.
 */
namespace BraviDor.Data.BusinessObjects.Actions
{
    using System;

    [Serializable]
    public abstract partial class DataPortalAction : IDataPortalAction
    {
        public abstract void Execute();
    }
}
