namespace BraviDor.Data.BusinessObjects.Server
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;


    using BraviDor.Data.BusinessObjects.Actions;
    using BraviDor.Data.BusinessObjects.Exceptions;
    using BraviDor.Data.BusinessObjects.Server.Crud;
    using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
    using BraviDor.Data.Threading;

    /// <summary>
    /// Data portal server.
    /// </summary>
    public class DataPortalServer : IDataPortalServer
    {
        /// <summary>
        /// Formatted with the name of the interface the request object failed to implement.
        /// </summary>
        private const string InvalidArgumentExceptionMessage = "Request object doesn't contain valid {0} object.";

        /// <summary>
        /// Inserts a business object in the server.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        public void Insert(DataPortalRequest req)
        {
            DataPortalResult result = new DataPortalResult();

            // The request object itself carries the create logic and is passed to its own method;
            // ContextInfo must not be null.
            ICreatable creatable = req.Request as ICreatable;
            if (creatable == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(ICreatable)));
            }

            result.Result = creatable.CreateInDataPortal(req.Request, req.ContextInfo.EnvironmentId);
        }

        /// <summary>
        /// Fetches a business object from the server and maps it to the source object.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        /// <returns>Data portal result.</returns>
        DataPortalResult IDataPortalServer.Fetch(DataPortalRequest req)
        {
            // Implemented explicitly, so Fetch is only reachable through IDataPortalServer.
            Criteria criteria = GetCriteriaFromRequest(req);

            // The contained type is instantiated even when it has only a non-public parameterless
            // constructor.
            var businessObject = Activator.CreateInstance(criteria.GetContainedType(), true);
            // Environment info is set before the fetch runs, so the object can use it inside
            // FetchInDataPortal.
            SetEnvironmentInfoAfterActivation(req, businessObject);

            IFetchable fetchable = businessObject as IFetchable;
            // The type check comes after activation, so a wrong contained type is still
            // constructed once before the exception.
            if (!(businessObject is IFetchable))
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IFetchable)));
            }

            return fetchable.FetchInDataPortal(criteria);
        }

        /// <summary>
        /// Updates a business object in the server.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        public void Update(DataPortalRequest req)
        {
            DataPortalResult result = new DataPortalResult();

            // As with Insert, the request is both the updatable object and the data passed to it.
            IUpdatable updatable = req.Request as IUpdatable;
            if (updatable == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IUpdatable)));
            }

            result.Result = updatable.UpdateInDataPortal(req.Request, req.ContextInfo.EnvironmentId);
        }

        /// <summary>
        /// Deletes the specific business object from the server.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        public void Delete(DataPortalRequest req)
        {
            // Delete follows the same steps as Fetch but returns nothing.
            Criteria criteria = GetCriteriaFromRequest(req);

            var businessObject = Activator.CreateInstance(criteria.GetContainedType(), true);
            SetEnvironmentInfoAfterActivation(req, businessObject);

            IDeletable deletable = businessObject as IDeletable;
            if (!(businessObject is IDeletable))
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IDeletable)));
            }

            deletable.DeleteInDataPortal(criteria);
        }

        /// <summary>
        /// Executes a server action.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        public void Execute(DataPortalRequest req)
        {
            // Any exception thrown by the action reaches the caller unchanged.
            IDataPortalAction action = req.Request as IDataPortalAction;
            if (action == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IDataPortalAction)));
            }

            action.Execute();
        }

        /// <summary>
        /// Executes a asyncronos server action.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        public async Task ExecuteAsync(DataPortalRequest req, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            IDataPortalAction action = req.Request as IDataPortalAction;
            if (action == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IDataPortalAction)));
            }

            // Progress and cancellation are handed to the action; this method does not check the
            // token itself.
            await action.ExecuteAsync(progress, cancellationToken);
        }

        /// <summary>
        /// Executes a server action and returns a response.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        /// <returns>Data portal response action.</returns>
        public DataPortalActionResponse SendRequest(DataPortalRequest req)
        {
            DataPortalActionResponse actionResponse = new DataPortalActionResponse();

            IDataPortalRequestAction action = req.Request as IDataPortalRequestAction;
            if (action == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IDataPortalRequestAction)));
            }

            // The response is read only after Execute returns, so it reflects the finished action.
            action.Execute();
            actionResponse.Response = action.GetResponseObject();
            return actionResponse;
        }

        /// <summary>
        /// Executes a server action asynchronosly and returns a response.
        /// </summary>
        /// <param name="req">Data portal request.</param>
        /// <param name="progress">The progress.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Data portal response action.</returns>
        public async Task<DataPortalActionResponse> SendRequestAsync(DataPortalRequest req, IProgress<ProgressInfo> progress, CancellationToken cancellationToken)
        {
            DataPortalActionResponse actionResponse = new DataPortalActionResponse();

            IDataPortalRequestAction action = req.Request as IDataPortalRequestAction;
            if (action == null)
            {
                throw new InvalidArgumentException(string.Format(InvalidArgumentExceptionMessage, nameof(IDataPortalRequestAction)));
            }

            // The response is read only after the awaited action completes.
            await action.ExecuteAsync(progress, cancellationToken);
            actionResponse.Response = action.GetResponseObject();
            return actionResponse;
        }

        #region Private Static Methods

        private static Criteria GetCriteriaFromRequest(DataPortalRequest req)
        {
            // A null request also fails this cast and gets the criteria exception.
            Criteria criteria = req.Request as Criteria;
            if (criteria == null)
            {
                throw new InvalidCriteriaObjectException("Data portal request doesn't contain valid Criteria object.");
            }

            return criteria;
        }

        private static void SetEnvironmentInfoAfterActivation(DataPortalRequest req, object obj)
        {
            // Objects without IEnvironmentInfo are left untouched.
            if (obj is IEnvironmentInfo environmentInfo)
            {
                environmentInfo.EnvironmentInfo = new IdObject(req.ContextInfo.EnvironmentId);
            }
        }


        #endregion
    }
}
