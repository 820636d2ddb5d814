/*
 * Untyped, serializable base for actions that produce a response, exposing it as an object plus a
 * type name string.
 */
using System;

namespace BraviDor.Data.BusinessObjects.Actions
{
    [Serializable]
    public abstract class DataPortalRequestAction : DataPortalAction, IDataPortalRequestAction
    {
        public abstract object GetResponseObject();

        public abstract string ResponseType { get; }
    }
}
