using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Pelralix.TradeTiger.PingUtility;
using Pelralix.TradeTiger.Tools;
using Xunit;

namespace TradeTiger.Tests
{
    public class ToolsTests
    {
        private static SearchKeyWord Keyword(string keyword, string alias, SSConstants.SS_Modules module)
        {
            return new SearchKeyWord { Keyword = keyword, AliasName = alias, Param = "x", ModuleName = module };
        }

        [Fact]
        public void SmartSearchKeywordTableKeepsOneEntryPerKeyword()
        {
            var table = new[]
            {
                Keyword("Order", "order book", SSConstants.SS_Modules.ORDER),
                Keyword(" ORDER ", "orders", SSConstants.SS_Modules.ORDERBOOK),
                Keyword("Chart", "graph", SSConstants.SS_Modules.CHART),
            }.Distinct(new SeacrhComparer()).ToList();

            Assert.Equal(new[] { "Order", "Chart" }, table.Select(k => k.Keyword));
            Assert.Equal(SSConstants.SS_Modules.ORDER, table[0].ModuleName);
            Assert.Equal("Order!!@@~~order book!!@@~~x", table[0].ToString());
        }

        [Fact]
        public void KeywordsDifferingOnlyInAliasParamOrModuleAreEqual()
        {
            var comparer = new SeacrhComparer();
            var first = Keyword("buy", "purchase", SSConstants.SS_Modules.ORDER);
            var second = new SearchKeyWord { Keyword = "Buy", AliasName = "b", Param = "y", ModuleName = SSConstants.SS_Modules.REPORT };

            Assert.True(comparer.Equals(first, second));
            Assert.Equal(comparer.GetHashCode(first), comparer.GetHashCode(second));
            Assert.False(comparer.Equals(first, Keyword("sell", "purchase", SSConstants.SS_Modules.ORDER)));
        }

        [Fact]
        public void NullKeywordsNeverMatch()
        {
            var comparer = new SeacrhComparer();

            Assert.False(comparer.Equals(null, null));
            Assert.False(comparer.Equals(Keyword("buy", "", SSConstants.SS_Modules.ORDER), null));
            Assert.Throws<NullReferenceException>(() => comparer.GetHashCode(new SearchKeyWord()));
        }

        // The proxy settings the proxy window saves (ProxyData, as the window serializes it) hold no readable password,
        // and loading them back gives the password as typed.
        [Fact]
        public void SavedProxySettingsHoldThePasswordUnreadableAndLoadItBack()
        {
            var formatter = new BinaryFormatter();
            ProxyData.Reference.UserName = "proxyuser";
            ProxyData.Reference.Kadavusol = "Pr0xy-Secret";
            byte[] file;
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, ProxyData.Reference);
                file = stream.ToArray();
            }
            ProxyData.Reference.Kadavusol = string.Empty;

            Assert.DoesNotContain("Pr0xy-Secret", Encoding.UTF8.GetString(file));
            using (var stream = new MemoryStream(file))
                ProxyData.Reference.UpdateSettings((ProxyData)formatter.Deserialize(stream));
            Assert.Equal("Pr0xy-Secret", ProxyData.Reference.Kadavusol);
            Assert.Equal("proxyuser", ProxyData.Reference.UserName);
        }

        [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
        private sealed class MailService : IMailService
        {
            public readonly System.Collections.Generic.List<string> Received = new System.Collections.Generic.List<string>();
            public void SendAttachments(System.Collections.Generic.Dictionary<string, byte[]> dicData, string mailContent, string Terminal)
            {
                foreach (var file in dicData) Received.Add(file.Key + "=" + System.Text.Encoding.ASCII.GetString(file.Value));
                Received.Add(mailContent + "@" + Terminal);
            }
            public void SendAPChangeDetails(string apDetailsData) { Received.Add(apDetailsData); }
            public void SendFeaturesToFriend(string[] emailId, string senderName, string senderEmailId) { Received.Add(string.Join(";", emailId) + " from " + senderName + " <" + senderEmailId + ">"); }
            public void SendFeaturesToFriendNew(string[] emailId, string senderName, string senderEmailId, string Version) { Received.Add(Version); }
        }

        [Fact]
        public void TheMailClientHandsErrorLogsAndInvitationsToTheMailService()
        {
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var address = new System.ServiceModel.EndpointAddress("http://127.0.0.1:" + port + "/MailService");
            var service = new MailService();
            var host = new System.ServiceModel.ServiceHost(service);
            host.AddServiceEndpoint(typeof(IMailService), new System.ServiceModel.BasicHttpBinding(), address.Uri);
            host.Open();
            try
            {
                var client = new MailServiceClient(new System.ServiceModel.BasicHttpBinding(), address);
                client.SendAttachments(new System.Collections.Generic.Dictionary<string, byte[]> { { "TT.log", new byte[] { 79, 75 } } }, "crash", "T1");
                client.SendFeaturesToFriend(new[] { "a@x.in", "b@x.in" }, "Ravi", "r@x.in");
                client.Close();
            }
            finally
            {
                host.Close();
            }

            Assert.Equal(new[] { "TT.log=OK", "crash@T1", "a@x.in;b@x.in from Ravi <r@x.in>" }, service.Received);
        }
    }
}
