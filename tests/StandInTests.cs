using System;
using StandIns;
using TorlaTra;
using Xunit;

namespace Tests
{
    // One set of server stand-ins on the ports that tests/App.config names, shared by every test
    // class in the "StandIns" collection.
    public class StandInFixture : IDisposable
    {
        public StandInServers Servers = new StandInServers();

        public StandInFixture()
        {
            Servers.Start();
        }

        public void Dispose()
        {
            Servers.Stop();
        }
    }

    [CollectionDefinition("StandIns")]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
    }

    [Collection("StandIns")]
    public class StandInTests
    {
        StandInServers servers;

        public StandInTests(StandInFixture f)
        {
            servers = f.Servers;
        }

        [Fact]
        public void TorlaTraConnectionSendsAnOrderThatArrives()
        {
            TorlaTraConnection conn = new TorlaTraConnection();
            Assert.True(conn.TestConnection());
            conn.Send("Ref:77;Lens:SV;Coatings:ARC");
            lock (servers.Bridge.Orders)
                Assert.Contains("Ref:77;Lens:SV;Coatings:ARC", servers.Bridge.Orders);
        }
    }
}
