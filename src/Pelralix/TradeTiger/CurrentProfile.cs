using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The signed-in user's profile as the unlock flow reads it (its user type). Nothing fills it; the type stays
    /// Unknown, so no user type is given that the flow does not know.
    /// </summary>
    public sealed class CurrentProfile
    {
        public static readonly CurrentProfile Instance = new CurrentProfile();

        /// <summary>The user's type (Unknown until set).</summary>
        public Constants.UserType UserType { get; set; }
    }
}
