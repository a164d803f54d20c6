using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Pelralix.TradeTiger.Global;
using Xunit;
using ScripMasterRequests = Pelralix.TradeTiger.MasterRequestScripMaster;

namespace TradeTiger.Tests
{
    public class GlobalTests
    {
        [Fact]
        public void FeedStatisticsAddEachSampleAndKeepItsExtremes()
        {
            var size = new BitSize { Name = "NC7208" };
            size.Tot = 120;
            size.Tot = 80.9;

            Assert.Equal(200.9, size.Tot, 6);
            Assert.Equal(120, size.Max);
            Assert.Equal(80, size.Min);
        }

        [Fact]
        public void ARequestHeaderGoesOutAndComesBackWithTheFieldsSet()
        {
            var header = new OrderReportHeader { TranCode = "1221", UserID = "U1", TotalRecords = 3 };
            string id = RequestIDGen.RequestID(header.TranCode, "NC");
            header.RequestID = id;

            var back = OrderReportHeader.Parse(header.ToString());

            Assert.StartsWith("1221NC", id);
            Assert.NotEqual(id, RequestIDGen.RequestID("1221", "NC"));
            Assert.Equal("1221", back.TranCode);
            Assert.Equal(id, back.RequestID);
            Assert.Equal(3, back.TotalRecords);
            Assert.Null(back.ClientCode);
            Assert.True(OrderReportHeader.IsFromPelralix(back));
            Assert.False(OrderReportHeader.IsFromPelralix(OrderReportHeader.Parse("noise|UserID=U2")));
        }

        [Fact]
        public async Task AQueueConsumerWaitsForTheNextItemAndIsReleasedWhenTheQueueCloses()
        {
            var queue = new CQueue<string>("test");
            var consumer = Task.Run(() => queue.Dequeue());
            Thread.Sleep(100);
            Assert.False(consumer.IsCompleted);
            queue.Enqueue("trade");
            Assert.Equal("trade", await consumer);

            var waiting = Task.Run(() => queue.DeQueue());
            Thread.Sleep(100);
            queue.Dispose();
            Assert.Null(await waiting);
            Assert.DoesNotContain(queue, CQueue<string>.CQue);
        }

        [Fact]
        public void SavedTextIsCompressedAndEncryptedReversiblyAndOnlyWithItsKey()
        {
            var xceed = new CXceed("key-1");
            string text = "NC|RELIANCE|2450.50";

            Assert.Equal(text, xceed.Decompress(Encoding.Default.GetBytes(xceed.Compress(text))));
            string secret = xceed.Encrypt(text);
            Assert.NotEqual(text, secret);
            Assert.Equal(text, xceed.Decrypt(Encoding.UTF8.GetBytes(secret)));
            // Another key fails the padding check, or (about once in 256 tries) passes it with other text.
            string other;
            try { other = new CXceed("key-2").Decrypt(Encoding.UTF8.GetBytes(secret)); }
            catch (CryptographicException) { other = null; }
            Assert.NotEqual(text, other);
            Assert.Equal("2450.50", CXceed.RightStr(text, 7));
        }

        [Fact]
        public void TextEncryptedWithAPasswordComesBackOnlyWithThatPassword()
        {
            string text = "NC|RELIANCE|2450.50";
            string secret = new BlowfishEasy("pass-1").EncryptString(text);

            Assert.NotEqual(secret, new BlowfishEasy("pass-1").EncryptString(text));
            Assert.Equal(text, new BlowfishEasy("pass-1").DecryptString(secret));
            Assert.NotEqual(text, new BlowfishEasy("pass-2").DecryptString(secret));
            Assert.Null(new BlowfishEasy("pass-1").DecryptString(secret.Substring(1)));

            // Blowfish CBC reference vector: key 0123456789ABCDEFF0E1D2C3B4A59687, IV FEDCBA9876543210.
            byte[] key = Hex("0123456789ABCDEFF0E1D2C3B4A59687");
            byte[] plain = new byte[32];
            Encoding.ASCII.GetBytes("7654321 Now is the time for ").CopyTo(plain, 0);
            var cbc = new BlowfishCBC(key, 0, key.Length) { IV = Hex("FEDCBA9876543210") };
            byte[] output = new byte[32];
            Assert.Equal(32, cbc.Encrypt(plain, 0, output, 0, 32));
            Assert.Equal("6B77B4D63006DEE605B156E27403979358DEB9E7154616D959F1652BD5FF92CC", BitConverter.ToString(output).Replace("-", ""));
        }

        private static byte[] Hex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        [Fact]
        public void AStudyParameterSetBeforeItIsAddedIsKeptAndUpdated()
        {
            var parameters = new Parameters();
            parameters.SetValue("Period", 14);
            parameters.SetValue("Period", 21);

            Assert.Equal(1, parameters.Count);
            Assert.Equal(21, parameters.GetValue("Period"));
            Assert.Null(parameters.GetValue("Input"));
            Assert.False(parameters.Add("Period", new Param(typeof(int), 5)));
        }

        [Fact]
        public void TwoFieldOnlyObjectsWithTheSameTextCompareEqual()
        {
            var first = new DFTDerCFSStruct { OptionType = 1, ScipCodesWithStrikes = "101,100", IndexString = "NIFTY" };
            var second = new DFTDerCFSStruct { OptionType = 1, ScipCodesWithStrikes = "101,100", IndexString = "nifty" };

            Assert.True(Comparison.IsEqualObject(first, second));
            second.ScipCodesWithStrikes = "101,105";
            Assert.False(Comparison.IsEqualObject(first, second));
        }

        [Fact]
        public void ADerivativeMasterOfAnotherExchangeListsEachCodeWithItsStrike()
        {
            var master = new DFTDerivativeScripMaster { ScripSymbol = "GOLD", ExpiryDetails = new[] { new DFTDerExpiryStruct { MinLotQty = 100,
                Others = new[] { new DFTDerCFSStruct { OptionType = 1, InstrumentType = 1, ScipCodesWithStrikes = "201,100,202,5" } } } } };

            var scrips = master.ParseDerivativeScripMaster("MCX", new List<DFTDerivativeScripMaster> { master });

            Assert.Equal(2, scrips.Count);
            Assert.Equal("202", scrips[1].ScripCode);
            Assert.Equal("MCX", scrips[1].Exchange);
            Assert.Equal(105f, scrips[1].Strike);
            Assert.EndsWith("_CE_105", scrips[1].ScripFullName);
        }

        [Fact]
        public void AnEmfReportRequestAsksForTheColumnsAndProductOfItsReport()
        {
            var holding = new Pelralix.TradeTiger.Global.DFT.EMFHoldingColateralReqStructure(ReportsName.EMFHolding);
            var collateral = new Pelralix.TradeTiger.Global.DFT.EMFHoldingColateralReqStructure(ReportsName.EMFColateral);
            var other = new Pelralix.TradeTiger.Global.DFT.EMFHoldingColateralReqStructure(ReportsName.Order);

            Assert.Equal(new long[] { 32767, 15, 1102 }, new long[] { holding.Req, holding.Digits, holding.Ptype });
            Assert.Equal(new long[] { 2047, 11, 1103 }, new long[] { collateral.Req, collateral.Digits, collateral.Ptype });
            Assert.Equal(new long[] { 0, 0, 0 }, new long[] { other.Req, other.Digits, other.Ptype });
            Assert.Equal(Pelralix.TradeTiger.Global.DFT.CompressTypeCode.LZMA, other.CompressType);
        }

        [Fact]
        public void AMasterRequestMarksItsColumnsFromTheTopBitDown()
        {
            var request = new DFTCompanyMasterRequest(3);

            Assert.Equal(3, request.Version);
            Assert.Equal(unchecked((long)0xF000000000000000UL), request.req);
        }

        // A scrip on BSE cash, MCX currency or a mutual fund is named from its exchange's master, as one on NSE is.
        [Fact]
        public void AScripOfTheBseCurrencyOrFundMasterIsNamedFromItsMaster()
        {
            MarketData.BCScripmaster["GT-BC1"] = new CashScripMaster { ScripCode = "GT-BC1", ScripName = "GTSENSEXCO" };
            MarketData.RMScripmaster["GT-RM1"] = new CurrencyScripMaster { ScripCode = "GT-RM1", ShortName = "GTUSDINR" };
            MarketData.MFScripmaster["GT-MF1"] = new MFMaster("GT-MF1", "G|GT Bluechip Fund - Growth$GTAMC$O$E$Equity$01-01-2020$01-01-2020$N$1".Split('$'));
            try
            {
                Assert.Equal("GTSENSEXCO", MarketData.GetScripName("BC", "GT-BC1"));
                Assert.Equal("GTUSDINR", MarketData.GetScripName("RM", "GT-RM1"));
                Assert.Equal("GT Bluechip Fund - Growth", MarketData.GetScripName("MF", "GT-MF1"));
                Assert.Null(MarketData.GetScripName("BC", "GT-NONE"));
            }
            finally
            {
                MarketData.BCScripmaster.Remove("GT-BC1");
                MarketData.RMScripmaster.Remove("GT-RM1");
                MarketData.MFScripmaster.Remove("GT-MF1");
            }
        }

        [Fact]
        public void AScripFoundByTwoBullishScansIsListedOnceWithBothScans()
        {
            TradeCalc.AddBullishScrip(new System.Collections.Generic.List<MarketWatchItem>
            {
                new MarketWatchItem { Exchange = "NC", ScripCode = "T9101", ScripMF = "MACD" },
                new MarketWatchItem { Exchange = "NC", ScripCode = "T9101", ScripMF = "RSI" },
                new MarketWatchItem { Exchange = "BC", ScripCode = "T9101", ScripMF = null }
            });

            var found = TradeCalc.GetBullishScrip.FindAll(item => item.ScripCode == "T9101");
            Assert.Equal(2, found.Count);
            Assert.Equal("MACD,RSI", found.Find(item => item.Exchange == "NC").ScripMF);
            Assert.Equal("", found.Find(item => item.Exchange == "BC").ScripMF);
        }
        [Fact]
        public void AWebRequestGoesOutAsJsonAndItsReplyIsReadFromBase64BigEndianFields()
        {
            var request = new TTWebRequest { AppRequest = new AppRequest { transCode = "4201", apiKey = "k", reqData = "AQID", reqID = "R9" } };
            string json = Pelralix.TradeTiger.Global.DFT.JsonParser.ConvertToString(request);

            Assert.Equal("{\"AppRequest\":{\"transCode\":\"4201\",\"apiKey\":\"k\",\"reqData\":\"AQID\",\"reqID\":\"R9\"}}", json);
            Assert.Equal("R9", Pelralix.TradeTiger.Global.DFT.JsonParser.ConverToObject<TTWebRequest>(json).AppRequest.reqID);

            string reply = "{\"errorCode\":\"AAAAAQ==\",\"transCode\":\"AAAQaQ==\",\"resData\":\"AQID\",\"resType\":\"\"}";
            TTWebResponse response = Pelralix.TradeTiger.Global.DFT.JsonParser.ConverToObject<TTWebResponse>(reply);

            Assert.Equal("1", response.errorCode);
            Assert.Equal("4201", response.transCode);
            Assert.Equal(new byte[] { 1, 2, 3 }, response.ResData);
            Assert.Null(response.ResType);
        }

        // A web request's text goes out as JSON whatever it holds: a quote or a backslash (a Windows path in an error
        // report's stack trace) is escaped in a field and in an array alike.
        [Fact]
        public void AWebRequestEscapesTheQuotesAndBackslashesOfItsText()
        {
            var request = new TTWebRequest { AppRequest = new AppRequest { transCode = "4201", apiKey = "", reqData = "at C:\\TT\\Log.cs \"Send\"", reqID = "R9" } };

            Assert.Equal("{\"AppRequest\":{\"transCode\":\"4201\",\"apiKey\":\"\",\"reqData\":\"at C:\\\\TT\\\\Log.cs \\\"Send\\\"\",\"reqID\":\"R9\"}}",
                Pelralix.TradeTiger.Global.DFT.JsonParser.ConvertToString(request));
            Assert.Equal("[\"C:\\\\TT\",\"7\"]", Pelralix.TradeTiger.Global.DFT.JsonParser.ConvertToString(new object[] { "C:\\TT", 7 }));
        }

        // The scrip master request (MainWindow.WebAgent) goes out as its count and channel, then every master request it
        // holds field for field, big-endian, under a length that counts them all.
        [Fact]
        public void TheScripMasterRequestGoesOutWithEveryMasterRequestItHolds()
        {
            var request = ScripMasterRequests.GenerateMasterScripRequestParentObj(Pelralix.TradeTiger.PSEndian.Big, Pelralix.TradeTiger.DFTMsgCode.ScripMasterRequest);
            request.cashscripMasterReq[0] = ScripMasterRequests.GenerateCashScripMasterRequestObj(Pelralix.TradeTiger.CashSeg.DFTCashNSE, 1);
            request.cashscripMasterReq[1] = ScripMasterRequests.GenerateCashScripMasterRequestObj(Pelralix.TradeTiger.CashSeg.DFTCashBSE, 2);
            request.companyMasterReq[0] = ScripMasterRequests.GenerateDummyCompanyMasterRequest(3);
            request.derscripMasterReq[0] = ScripMasterRequests.GenerateDerScripMasterRequestObj(Pelralix.TradeTiger.DerSeg.DFTDerivativeNSEFAO, 4);
            request.derscripMasterReq[1] = ScripMasterRequests.GenerateDerScripMasterRequestObj(Pelralix.TradeTiger.DerSeg.DFTDerivativeBSEFAO, 5);
            request.derscripMasterReq[2] = ScripMasterRequests.GenerateDerScripMasterRequestObj(Pelralix.TradeTiger.DerSeg.DFTDerivativeMCXSXFAO, 6);
            request.derscripMasterReq[3] = ScripMasterRequests.GenerateDerScripMasterRequestObj(Pelralix.TradeTiger.DerSeg.DFTDerivativeMCXCOMMFAO, 7);
            request.derscripMasterReq[4] = ScripMasterRequests.GenerateDerScripMasterRequestObj(Pelralix.TradeTiger.DerSeg.DFTDerivativeCurrenyNCXFAO, 8);
            request.mfscripMasterReq[0] = ScripMasterRequests.GenerateMFMasterRequestObj(9);

            byte[] bytes = Pelralix.TradeTiger.Global.DFT.BSConverter.ConvertToByte(request, true, true, true);
            Func<int, int> int32At = i => (bytes[i] << 24) | (bytes[i + 1] << 16) | (bytes[i + 2] << 8) | bytes[i + 3];

            // Length, count and channel, two cash (18 bytes each), one company (18), five derivative (42 each), one mutual fund (18).
            Assert.Equal(2 + 2 + 2 + 2 * 18 + 18 + 5 * 42 + 18, bytes.Length);
            Assert.Equal(bytes.Length, (bytes[0] << 8) | bytes[1]);
            Assert.Equal(new[] { 9, 1001 }, new[] { (bytes[2] << 8) | bytes[3], (bytes[4] << 8) | bytes[5] });
            Assert.Equal(new[] { 11, 1 }, new[] { (bytes[6] << 8) | bytes[7], int32At(6 + 2 + 8) });
            Assert.Equal(new[] { 9, 5557 }, new[] { int32At(bytes.Length - 18), (bytes[bytes.Length - 14] << 8) | bytes[bytes.Length - 13] });
        }

        // The recently opened windows file is read back with the types SerializeUserDetails writes only: a file holding
        // another type (a FileInfo) loads nothing, and the file the program writes comes back whole.
        [Fact]
        public void TheRecentlyOpenedWindowsFileLoadsOnlyTheTypesTheProgramWritesThere()
        {
            string file = Path.GetTempFileName();
            int sessionID = Constants.SessionID;
            try
            {
                using (Stream stream = File.Create(file))
                    new BinaryFormatter().Serialize(stream, new Dictionary<string, object> { { "StartMenuNC", new FileInfo(file) } });
                UserData.DeserializeUserDetails(file);
                Assert.Empty(UserData.dicRecentlyOpenedMW);

                Constants.SessionID = 1;
                UserData.dicRecentlyOpenedMW = new Dictionary<string, object>
                {
                    { "GlobalMW", new GlobalMW { DtrepatMsgGM = true } },
                    { "StartMenuNC", new List<string> { "NIFTY 50" } },
                    { "AddScrip", new Pelralix.TradeTiger.AddUserData { SheetName = "NC" } }
                };
                UserData.SerializeUserDetails(file);
                UserData.DeserializeUserDetails(file);

                Assert.True(((GlobalMW)UserData.dicRecentlyOpenedMW["GlobalMW"]).DtrepatMsgGM);
                Assert.Equal(new[] { "NIFTY 50" }, (List<string>)UserData.dicRecentlyOpenedMW["StartMenuNC"]);
                Assert.Equal("NC", ((Pelralix.TradeTiger.AddUserData)UserData.dicRecentlyOpenedMW["AddScrip"]).SheetName);
            }
            finally
            {
                Constants.SessionID = sessionID;
                UserData.dicRecentlyOpenedMW = new Dictionary<string, object>();
                File.Delete(file);
            }
        }
    }
}
