using System;
using System.Text;
using Pelralix.TradeTiger.TradeTigerLayer;
using Xunit;

namespace TradeTiger.Tests
{
    public class LayerTests
    {
        private static CashNetPositionReport NetPositionRow()
        {
            return new CashNetPositionReport
            {
                Exchange = "NC",
                ScripCode = "500325",
                ScripName = "RELIANCE",
                Segment = "CASH",
                ProductType = "DELIVERY",
                NetPosition = 150,
                BuyQty = 200,
                SellQty = 50,
                DPQty = 10,
            };
        }

        [Fact]
        public void NetPositionRowTravelsThroughItsFixedLayout()
        {
            byte[] packet = NetPositionRow().StructToByte();
            CashNetPositionReport row = new CashNetPositionReport(packet);

            Assert.Equal(packet.Length, BitConverter.ToInt32(packet, 0));
            Assert.Equal(packet.Length, row.DataLength);
            Assert.Equal("NC", row.Exchange);
            Assert.Equal("500325", row.ScripCode);
            Assert.Equal("RELIANCE", row.ScripName);
            Assert.Equal("CASH", row.Segment);
            Assert.Equal("DELIVERY", row.ProductType);
            Assert.Equal(150, row.NetPosition);
            Assert.Equal(200, row.BuyQty);
            Assert.Equal(50, row.SellQty);
            Assert.Equal(10, row.DPQty);
        }

        [Fact]
        public void TextLongerThanItsSlotIsCutAndShorterTextIsPadded()
        {
            CashNetPositionReport row = NetPositionRow();
            row.Exchange = "NSE";
            byte[] packet = row.StructToByte();

            Assert.Equal("NS", new CashNetPositionReport(packet).Exchange);
            Assert.Equal(new byte[] { (byte)'C', (byte)'A', (byte)'S', (byte)'H', 0, 0 }, APIConstants.GetPreciseArrayForString("CASH", 6));
        }

        [Fact]
        public void TextOfMoreBytesThanItsSlotIsCutToTheSlot()
        {
            Assert.Equal("\u20B910", Encoding.UTF8.GetString(APIConstants.GetPreciseArrayForString("\u20B9100", 5)));
        }

        [Fact]
        public void ABaseMessageKeepsEachFieldInPlaceAfterItsFourByteLength()
        {
            byte[] packet = new BaseData { LoginID = 9441, Exchange = "NC", TranCode = 7, MessageFrom = "U1", MessageTo = "ADMIN", Data = "hello" }.StructToByte();
            BaseData back = new BaseData();
            back.ByteToStruct(packet);

            Assert.Equal(packet.Length, BitConverter.ToInt32(packet, 0));
            Assert.Equal(9441, back.LoginID);
            Assert.Equal("NC", back.Exchange);
            Assert.Equal((short)7, back.TranCode);
            Assert.Equal("ADMIN", back.MessageTo);
            Assert.Equal("hello", back.Data);
        }

        [Fact]
        public void FieldsNeverSetKeepTheirSlotsZeroAndLaterFieldsInPlace()
        {
            byte[] full = NetPositionRow().StructToByte();
            byte[] sparse = new CashNetPositionReport { DPQty = 10 }.StructToByte();

            Assert.Equal(full.Length, sparse.Length);
            CashNetPositionReport row = new CashNetPositionReport(sparse);
            Assert.Equal(10, row.DPQty);
            Assert.Equal(0, row.NetPosition);
            Assert.Equal(string.Empty, row.ScripName);
        }

        [Fact]
        public void ABufferShorterThanTheLayoutIsRejected()
        {
            byte[] packet = NetPositionRow().StructToByte();
            byte[] cut = APIConstants.GetByteArrayFromStructure(packet, 0, packet.Length / 2);

            Assert.Throws<IndexOutOfRangeException>(() => new CashNetPositionReport(cut));
        }

        [Fact]
        public void EncryptionLeavesTheHeaderAndUndoesItself()
        {
            byte[] plain = Encoding.ASCII.GetBytes("HEADER|order payload of the API");
            byte[] key = Encoding.ASCII.GetBytes("k3y");

            byte[] secret = APIConstants.EncryptDecrypt(plain, APIConstants.encryptStrtIndx, key);

            Assert.Equal(Encoding.ASCII.GetBytes("HEADER"), APIConstants.GetByteArrayFromStructure(secret, 0, APIConstants.encryptStrtIndx));
            Assert.NotEqual(plain, secret);
            Assert.Equal((byte)(plain[6] ^ key[0]), secret[6]);
            Assert.Equal(plain, APIConstants.EncryptDecrypt(secret, APIConstants.encryptStrtIndx, key));
        }

        [Fact]
        public void NetworkOrderFieldsAreBigEndian()
        {
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, Endian.GetBytes(258));
            Assert.Equal(new byte[] { 1, 2 }, Endian.GetBytes((short)258));
            Assert.Equal(258, Endian.BigEndian.ToInt32(new byte[] { 9, 0, 0, 1, 2 }, 1));
            Assert.Equal((short)-2, Endian.ToInt16(Endian.GetBytes((short)-2), 0));
        }

        [Fact]
        public void AnOrderReplyWithNoConfirmationsIsStillPacked()
        {
            byte[] packet = new OrderResponse { TransCode = (short)APIConstants.TransCode.PelralixOrderConfirmation, RequestId = "R1", ExchangeName = "NC" }.StructToByte();

            Assert.NotNull(packet);
            OrderResponse back = new OrderResponse(packet);
            Assert.Equal(packet.Length, BitConverter.ToInt32(packet, 0));
            Assert.Equal(new[] { "R1", "NC" }, new[] { back.RequestId, back.ExchangeName.TrimEnd('\0') });
            Assert.Equal(0, back.Count);
        }

        [Fact]
        public void ABasketOrderTravelsWithEachOfItsOrders()
        {
            var first = new BktOrderItem { CustomerID = "C1", ScripToken = "2885", BuySell = "B", OrderQty = 10, OrderPrice = 245050, UpperPrice = 250000, LowerPrice = 240000, ChildSLPrice = 0 };
            var second = new BktOrderItem { CustomerID = "C1", ScripToken = "11536", BuySell = "S", OrderQty = 5, OrderPrice = 390000, UpperPrice = 0, LowerPrice = 0, ChildSLPrice = 385000 };
            var basket = new BktOrderRequest { TransCode = 28, RequestId = "B1", OrderCount = 2, Exchange = "NC", OrderType1 = "BKT" };
            basket.BktOrderItems = new[] { first, second };

            byte[] packet = basket.StructToByte();
            var back = new BktOrderRequest(packet);

            Assert.Equal(packet.Length, BitConverter.ToInt32(packet, 0));
            Assert.Equal((short)28, back.TransCode);
            Assert.Equal(2, back.OrderCount);
            Assert.Equal("NC", back.Exchange.Trim('\0', ' '));
            BktOrderItem[] items = back.BktOrderItems;
            Assert.Equal(2, items.Length);
            Assert.Equal("11536", items[1].ScripToken.Trim('\0', ' '));
            Assert.Equal(5, items[1].OrderQty);
            Assert.Equal(385000, items[1].ChildSLPrice);
            Assert.Equal(250000, items[0].UpperPrice);
        }
    }
}
