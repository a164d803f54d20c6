namespace Pelralix.TradeTiger.Login
{
    /// <summary>The second-factor question: OnSmartAns is handed the answer the user gives.</summary>
    public class FAuthSmartQ
    {
        public delegate void OnSmartAnsHandler(string answer);

        public static OnSmartAnsHandler OnSmartAns;
    }

    /// <summary>The second-factor PIN: OnPin is handed the PIN the user gives; IsFAuthRequest is set while one is asked for.</summary>
    public class FAuthSubscreptionPin
    {
        public delegate void OnPinHandler(string pin);

        public static OnPinHandler OnPin;

        private static readonly FAuthSubscreptionPin instance = new FAuthSubscreptionPin();

        public static FAuthSubscreptionPin GetInstance() => instance;

        public bool IsFAuthRequest { get; set; }
    }
}
