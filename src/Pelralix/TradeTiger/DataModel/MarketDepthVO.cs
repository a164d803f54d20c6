namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// Market depth of one scrip as handed to the depth windows: exchange, token and symbol, the order book and the
    /// tick it belongs to.
    /// </summary>
    public class MarketDepthVO
    {
        public string Exchange { get; set; }

        public string Token { get; set; }

        public string Symbol { get; set; }

        /// <summary>
        /// Request type letter of a depth response ("M": a normal or strategy market depth).
        /// </summary>
        public string TL { get; set; }

        public Depth depth { get; set; }

        public Tick tick { get; set; }

        // The screens read the same three values under their own names.
        public string ExchangeCode { get => Exchange; set => Exchange = value; }
        public string ExCode { get => Exchange; set => Exchange = value; }
        public string exc { get => Exchange; set => Exchange = value; }
        public string _Exchange { get => Exchange; set => Exchange = value; }
        public string strExchage { get => Exchange; set => Exchange = value; }
        public string ScripCode { get => Token; set => Token = value; }
        public string TokenNumber { get => Token; set => Token = value; }
        public string TouchlineToken { get => Token; set => Token = value; }
        public string token { get => Token; set => Token = value; }
        public string _Token { get => Token; set => Token = value; }
        public string nToken { get => Token; set => Token = value; }
        public string TkSymbol { get => Symbol; set => Symbol = value; }
        public Depth Depth { get => depth; set => depth = value; }

        public MarketDepthVO()
        {
            depth = new Depth();
        }

        public override string ToString()
        {
            return Exchange + Token;
        }
    }
}
