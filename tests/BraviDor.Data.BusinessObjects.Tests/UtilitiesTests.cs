/*
 * Checks four library utilities. It covers a JSON round trip of DataPortalRequest with the
 * library's serializer settings, reading System.Version from object-shaped JSON, switching
 * ApplicationContext through the DTAP context, and PathResolver.ReturnPath.
 */
using System;
using BraviDor.Data.BusinessObjects.Dependencies;
using BraviDor.Data.BusinessObjects.Server;
using BraviDor.Data.BusinessObjects.Server.ServiceContracts;
using BraviDor.Data.BusinessObjects.Utilities;
using BraviDor.Data.Domain.Tests;
using Newtonsoft.Json;
using Xunit;

namespace BraviDor.Data.BusinessObjects.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void Json_DataPortalRequestRoundTripKeepsTheRequestType()
        {
            var machine = new Machine { Name = "json", ComputerName = "js01" };
            // The environment id is set so the round trip can be shown to keep it on the nested
            // machine.
            machine.SetEnvironmentId(Guid.NewGuid());
            var request = new DataPortalRequest(machine, new ContextInfo(machine.EnvironmentInfo.Id, "tester"));

            string json = JsonConvert.SerializeObject(request, AmJsonSerializerSettings.GetSerializerSettings());
            var copy = JsonConvert.DeserializeObject<DataPortalRequest>(json, AmJsonSerializerSettings.GetDeserializerSettings());

            Assert.Equal(request.Id, copy.Id);
            // RequestType holds Type.ToString(), the full type name, and Request must come back as
            // a Machine rather than a generic object.
            Assert.Equal(typeof(Machine).ToString(), copy.RequestType);
            var machineCopy = Assert.IsType<Machine>(copy.Request);
            Assert.Equal("js01", machineCopy.ComputerName);
            Assert.Equal(machine.EnvironmentInfo.Id, machineCopy.EnvironmentInfo.Id);
            Assert.Equal("tester", copy.ContextInfo.User);
        }

        [Fact]
        public void VersionConverter_ReadsVersionObjects()
        {
            var settings = AmJsonSerializerSettings.GetDeserializerSettings();
            Assert.Equal(new Version(1, 2, 3, 4), JsonConvert.DeserializeObject<Version>("{\"Major\":1,\"Minor\":2,\"Build\":3,\"Revision\":4}", settings));
            // Build and Revision of -1 mean "not set", so the result equals the two-part
            // Version(5, 6).
            Assert.Equal(new Version(5, 6), JsonConvert.DeserializeObject<Version>("{\"Major\":5,\"Minor\":6,\"Build\":-1,\"Revision\":-1}", settings));
            // Keys as the camel-case serializer settings write them, and the text form that the
            // serializer settings give a Version on this runtime.
            Assert.Equal(new Version(1, 2), JsonConvert.DeserializeObject<Version>("{\"major\":1,\"minor\":2,\"build\":-1,\"revision\":-1}", settings));
            // Whatever text form the serializer writes for 7.8.9, the deserializer settings must
            // read it back.
            string json = JsonConvert.SerializeObject(new Version(7, 8, 9), AmJsonSerializerSettings.GetSerializerSettings());
            Assert.Equal(new Version(7, 8, 9), JsonConvert.DeserializeObject<Version>(json, settings));
        }

        [Fact]
        public void ApplicationContext_NextContextIsUsedOnlyAfterSetNextAsDefault()
        {
            // Saved first so the test can show that registering in Next leaves Current unchanged
            // until SetNextAsDefault, and that SetCurrentAsDefault switches back.
            var original = ApplicationContext.Current.GetContext<IDataPortalServer>();
            var next = new DataPortalServer();
            ApplicationContext.InitializeDtapContext();
            try
            {
                ApplicationContext.DtapContext.Next.RegisterContext<IDataPortalServer>(next);
                Assert.Same(original, ApplicationContext.Current.GetContext<IDataPortalServer>());

                ApplicationContext.DtapContext.SetNextAsDefault();
                Assert.Same(next, ApplicationContext.Current.GetContext<IDataPortalServer>());

                ApplicationContext.DtapContext.SetCurrentAsDefault();
                Assert.Same(original, ApplicationContext.Current.GetContext<IDataPortalServer>());
            }
            finally
            {
                // Runs in finally so a failed assertion does not leave the DTAP context open for
                // later tests.
                ApplicationContext.CloseDtapContext();
            }
        }

        [Fact]
        public void PathResolver_ReturnsPathUnderTheNewRoot()
        {
            // Everything up to and including the "Docs" segment is replaced by the new root, so
            // Servers\setup.pdf ends up under D:\Manuals.
            Assert.Equal(@"D:\Manuals\Servers\setup.pdf", PathResolver.ReturnPath(@"C:\Data\Docs\Servers\setup.pdf", "Docs", @"D:\Manuals"));
        }
    }
}
