/*
 * Calls the data-portal server resolved from the application context with requests built by
 * Request. It checks fetch, execute and send-request for actions, including their progress and
 * cancellation. It also checks that each operation refuses a request object of the wrong kind with
 * a typed exception.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BraviDor.Data.BusinessObjects.Dependencies;
using BraviDor.Data.BusinessObjects.Exceptions;
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.Domain.Tests;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    public class DataPortalServerTests
    {
        /// <summary>
        /// The server is resolved once and shared by every test in the class.
        /// </summary>
        private static readonly IDataPortalServer Server = ApplicationContext.Current.GetContext<IDataPortalServer>();

        internal static DataPortalRequest Request(object request, Guid environmentId = default)
        {
            // The environment id defaults to Guid.Empty, and the context always carries the same
            // user name.
            return new DataPortalRequest(request, new ContextInfo(environmentId, "tester"));
        }

        [Fact]
        public void Fetch_ReturnsWhatFetchInObjectReads()
        {
            var machine = new Machine { Name = "fetched" };
            // The machine is saved first so that fetching by its criteria has something to read
            // back.
            machine.Save();

            DataPortalResult result = Server.Fetch(Request(machine.GetCriteria()));

            Assert.Equal("fetched", result.Result);
        }

        [Fact]
        public async Task ExecuteAndSendRequest_RunTheAction()
        {
            // SumAction.Executions is a shared counter, so the test compares against its value
            // before these calls rather than against zero.
            int executions = SumAction.Executions;
            Server.Execute(Request(new SumAction { A = 1, B = 2 }));
            await Server.ExecuteAsync(Request(new SumAction { A = 1, B = 2 }), new ProgressLog(), CancellationToken.None);
            Assert.Equal(executions + 2, SumAction.Executions);

            Assert.Equal(5, Server.SendRequest(Request(new SumAction { A = 2, B = 3 })).Response);

            var progress = new ProgressLog();
            DataPortalActionResponse response = await Server.SendRequestAsync(Request(new SumAction { A = 4, B = 3 }), progress, CancellationToken.None);
            Assert.Equal(7, response.Response);
            // The async send reports 50 and then 100 for the 4 + 3 action, and its response is 7.
            Assert.Equal(new[] { 50, 100 }, progress.Reports.Select(r => r.Progress));
        }

        [Fact]
        public async Task ExecuteAsync_HonoursACancelledToken()
        {
            var action = new SumAction { A = 1, B = 1 };
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => action.ExecuteAsync(new ProgressLog(), new CancellationToken(true)));
            // The action throws on the cancelled token before computing, so its response stays 0.
            Assert.Equal(0, action.GetResponse());
        }

        [Fact]
        public async Task RequestsOfTheWrongKind_AreRefused()
        {
            // Insert, Update, Execute and SendRequest each refuse an object of the wrong kind with
            // InvalidArgumentException. Fetch and Delete refuse a non-criteria object with
            // InvalidCriteriaObjectException.
            var criteria = new Machine().GetCriteria();
            Assert.Throws<InvalidArgumentException>(() => Server.Insert(Request(criteria)));
            Assert.Throws<InvalidArgumentException>(() => Server.Update(Request("text")));
            Assert.Throws<InvalidArgumentException>(() => Server.Execute(Request(criteria)));
            Assert.Throws<InvalidArgumentException>(() => Server.SendRequest(Request(new Machine())));
            await Assert.ThrowsAsync<InvalidArgumentException>(() => Server.ExecuteAsync(Request(criteria), new ProgressLog(), CancellationToken.None));
            Assert.Throws<InvalidCriteriaObjectException>(() => Server.Fetch(Request(new Machine())));
            Assert.Throws<InvalidCriteriaObjectException>(() => Server.Delete(Request(new SumAction())));
            // A criteria whose type is not a business object cannot be fetched.
            Assert.Throws<InvalidArgumentException>(() => Server.Fetch(Request(new Criteria(typeof(Note), "1"))));
        }
    }
}
