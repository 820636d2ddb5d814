/*
 * Typed request action: subclasses store their result in Response, and the untyped
 * GetResponseObject hands back whatever GetResponse returns.
 */
namespace BraviDor.Data.BusinessObjects.Actions
{
    using System;

    [Serializable]
    public abstract class DataPortalRequestAction<TResult> : DataPortalRequestAction
    {
        protected TResult Response { get; set; }

        /// <summary>
        /// Takes the name from Type.ToString, so a TResult of int gives "System.Int32".
        /// </summary>
        public override string ResponseType => typeof(TResult).ToString();

        public override object GetResponseObject()
        {
            return GetResponse();
        }

        public virtual TResult GetResponse()
        {
            return Response;
        }
    }
}
