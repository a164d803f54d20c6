using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Pelralix.AllInOneMessenger;
using Pelralix.AllInOneMessenger.Constants;
using Pelralix.Chat;
using Pelralix.HTMLParser;
using Xunit;
using Gateway = Pelralix.AllInOneMessenger.Messenger;

namespace TradeTiger.Tests
{
    public class MessengerTests
    {
        [Fact]
        public void AChatMessageGoesOutAsAGatewayRequestAndAReceivedOneComesBackWithItsFormatting()
        {
            JObject request = JObject.Parse(Gateway.Request("Message", IMServers.Yahoo, "trader1", "To", "bob", "Message", "buy now"));
            Assert.Equal("Message", (string)request["Action"]);
            Assert.Equal("yah", (string)request["IM"]);
            Assert.Equal("trader1", (string)request["Login"]);
            Assert.Equal("bob", (string)request["To"]);
            Assert.Equal("buy now", (string)request["Message"]);

            var gateway = new Gateway();
            List<TextMessage> received = null;
            string date = null;
            gateway.OnMessage += (messages, responseDate) => { received = messages; date = responseDate; };
            gateway.Process("{\"Response\":\"Message\",\"IM\":\"yah\",\"Date\":\"2024-03-15 10:00:00\",\"Items\":[{\"IM\":\"yah\",\"Name\":\"bob\",\"TimeStamp\":\"2024-03-15 09:59:58\",\"MessageText\":\"<font color=\\\"#ff0000\\\"><b>ok</b></font>\"}]}");

            Assert.Equal("2024-03-15 10:00:00", date);
            TextMessage message = Assert.Single(received);
            Assert.Equal("bob", message.Name);
            HtmlElement font = Assert.IsType<HtmlElement>(Assert.Single(HtmlDocument.Create(message.MessageText, false).Nodes));
            Assert.Equal("<font color=\"#ff0000\">", font.ToString());
            HtmlElement bold = Assert.IsType<HtmlElement>(Assert.Single(font.Nodes));
            Assert.Equal("<b>", bold.ToString());
            Assert.Same(font, bold.Parent);
            Assert.Equal("ok", Assert.Single(bold.Nodes).HTML);
        }

        [Fact]
        public void AContactListTakesTheBuddiesOfAServiceAndFollowsTheirStatusAndMoves()
        {
            ServiceData data = ServiceData.Reference;
            data.AddService("Yahoo", "yahlist", "trader1", "1");
            data.AddService("Yahoo", "YAHLIST ", "trader1", "1");
            Assert.True(data.AddGroupInIM("Yahoo", "yahlist", "Friends"));
            Assert.True(data.AddGroupInIM("Yahoo", "yahlist", "Desk"));
            data.AddContactinGroup("Yahoo", "yahlist", "Friends", new CContact { ContactName = "bob", Status = "1", GroupName = "Friends", IM = "Yahoo", Accepted = "Y" });
            data.AddContactinGroup("Yahoo", "yahlist", "Friends", new CContact { ContactName = "amy", Status = "3", GroupName = "Friends", IM = "Yahoo", Accepted = "Y" });

            Assert.Equal(1, data.lstServicegrp.Count(x => x.ServiceShortName.Trim().ToLower() == "yahlist"));
            CGroup friends = data.FetchGroupFromService("yahlist", "friends");
            Assert.Equal("Friends (1)", friends.CntGroupName);

            // A status change reaches the contact already listed, and the group's count with it.
            data.EditContactinGroup("yahlist", "Friends", new CContact { ContactName = "amy", Status = "1", GroupName = "Friends", Accepted = "Y" });
            Assert.Equal("1", data.FetchContactStatus("yahlist", "amy"));
            Assert.Equal("Friends (2)", friends.CntGroupName);

            data.MoveContact("yahlist", "bob", "Friends", "Desk");
            Assert.Equal(new[] { "amy" }, data.FetchContactNamesFromGroup("yahlist", "Friends").ToArray());
            Assert.Equal("Desk", data.FetchContactsFromGroup("yahlist", "Desk").Single().GroupName);

            data.RemoveContactinGroup("yahlist", "amy");
            Assert.Empty(data.FetchContactsFromGroup("yahlist", "Friends"));
            Assert.Equal("Friends (0)", friends.CntGroupName);
        }

        [Fact]
        public void AGroupCountsOfflineContactsOnlyWhileOfflineContactsAreShown()
        {
            var group = new CGroup { GroupName = "Clients", Contacts = new ObservableCollectionEx<CContact>() };
            group.AddContact(new CContact { ContactName = "c1", Status = "1" });
            group.AddContact(new CContact { ContactName = "c2", Status = "3" });
            group.AddContact(new CContact { ContactName = " C1 ", Status = "2" });
            Assert.Equal(2, group.Contacts.Count);
            Assert.Equal("Clients (1)", group.CntGroupName);

            var changed = new List<string>();
            group.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            group.Contacts[1].ShowOffline = true;
            Assert.Contains("CntGroupName", changed);
            Assert.Equal("Clients (1/2)", group.CntGroupName);
        }

        [Fact]
        public void TheContactStoreRefusesWhatItCannotPlace()
        {
            ServiceData data = ServiceData.Reference;
            data.AddService("MSN", "msnrules", "trader1", "1");
            Assert.False(data.AddGroupInIM("MSN", "msnrules", ""));
            Assert.True(data.AddGroupInIM("MSN", "msnrules", "Team"));
            Assert.False(data.AddGroupInIM("MSN", "msnrules", " team "));
            Assert.False(data.AddGroupInIM("MSN", "nosuchservice", "Team"));

            Assert.Null(data.FetchContactStatus("nosuchservice", "bob"));
            Assert.Equal("3", data.FetchContactStatus("msnrules", "nobody"));
            Assert.Null(data.FetchGroupFromService("msnrules", "nogroup"));
            Assert.Equal(string.Empty, data.FetchIMCode("No Such Service"));

            // A contact for a group the service lacks brings the group with it.
            data.AddContactinGroup("MSN", "msnrules", "New", new CContact { ContactName = "zed", Status = "1" });
            Assert.Equal("New", data.FetchContactsFromGroup("msnrules", "new").Single().GroupName);
        }

        [Fact]
        public void ReceivedHtmlClosesWhatAnEndTagLeavesOpenAndDropsWhatItCannotMatch()
        {
            HtmlNodeCollection nodes = HtmlDocument.Create("<font size=\"3\"><i>a<br/>b</font></u> c <br> ", false).Nodes;

            Assert.Equal(3, nodes.Count);
            HtmlElement font = (HtmlElement)nodes[0];
            HtmlElement italic = (HtmlElement)Assert.Single(font.Nodes);
            Assert.Equal(new[] { "a", "<br/>", "b" }, italic.Nodes.Select(x => x.ToString()).ToArray());
            Assert.Empty(((HtmlElement)italic.Nodes[1]).Nodes);
            Assert.Equal(" c ", nodes[1].HTML);
            Assert.Equal("<br>", nodes[2].ToString());
            Assert.Empty(((HtmlElement)nodes[2]).Nodes);
            Assert.Equal(3, HtmlDocument.Create("<b>x</b> <i>y</i>", true).Nodes.Count);
        }

        [Fact]
        public void TheGatewayHandsEachResponseToItsEventAndReportsWhatItCannotRead()
        {
            var gateway = new Gateway();
            string buddyIM = null;
            List<Buddy> buddies = null;
            var typed = new List<string>();
            var failures = new List<Exception>();
            gateway.OnGetBuddyList += (im, list) => { buddyIM = im; buddies = list; };
            gateway.OnResponseType += (im, type, text) => typed.Add(im + "/" + type + "/" + text);
            gateway.OnException += ex => failures.Add(ex);

            gateway.Process("{\"Response\":\"BuddyList\",\"IM\":\"jab\",\"Items\":[{\"Name\":\"amy@x.com\",\"Group\":\"Friends\",\"Status\":\"busy\",\"Blocked\":\"no\"}]}");
            gateway.Process("{\"Response\":\"Error\",\"IM\":\"msn\",\"Text\":\"Invalid Password\"}");
            gateway.Process("not a response");

            Assert.Equal("jab", buddyIM);
            Assert.Equal("busy", Assert.Single(buddies).Status);
            Assert.Equal(new[] { "msn/error/Invalid Password" }, typed);
            Assert.Single(failures);
        }

        [Fact]
        public void ARequestOnADisconnectedGatewayIsReportedNotSent()
        {
            var gateway = new Gateway();
            var logged = new List<string>();
            gateway.OnErrorLogger += logged.Add;

            gateway.Login(IMServers.MSN, "trader1", "secret", "visible");

            Assert.Equal(new[] { "AllInOneMessenger: The messenger server is not connected." }, logged);
        }

        [Fact]
        public void TheMessengerStatusNumbersAndIMCodesMapToTheGatewaysNames()
        {
            Assert.Equal(IMServers.Jabber, Utility.GetIM(" JAB "));
            Assert.Throws<ArgumentException>(() => Utility.GetIM("sski"));
            Assert.Equal(MessengerStatus.Available, Utility.GetMessengerStatus(1));
            Assert.Equal(MessengerStatus.Busy, Utility.GetMessengerStatus(2));
            Assert.Equal(MessengerStatus.Idle, Utility.GetMessengerStatus(5));
            Assert.Equal(MessengerStatus.Invisible, Utility.GetMessengerStatus(3));
        }

        [Fact]
        public void AMessageSplitAtASmileyKeepsTheTextAfterItOnce()
        {
            string xml = Path.Combine(Path.GetTempPath(), "tt-smileys-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(xml, "<emoticons><emoticon file=\"grin\"><string>:-)</string></emoticon><emoticon file=\"smile\"><string>:)</string></emoticon></emoticons>");
            Pelralix.TradeTiger.Global.Constants.SmileyXmlPath = xml;
            try
            {
                Assert.Equal(new[] { "hi ", "EMICON_smile", " yo" }, CSmileys.GetSmileyMessage("hi :) yo").ToArray());
            }
            finally
            {
                File.Delete(xml);
            }
        }

        [Fact]
        public void AServerRecordIsReadByFieldName()
        {
            Dictionary<string, string> record = MessengerRequest.ParseRecord("FromLoginId=adv1|OrderType=Buy|Scrip=ABC|Message=a=b|noise|");

            Assert.Equal("adv1", record["fromloginid"]);
            Assert.Equal("a=b", record["Message"]);
            Assert.Equal(4, record.Count);
        }
    }
}
