/*
 * Plain data holder for seven float scores, each exposed as a read-write property over its own
 * backing field with no validation, rounding or change notification; a new instance starts with
 * every score at zero.
 */
namespace Pelralix.TradeTiger.Ignite
{
    #region AutoUpdate

    public class OddEnhancer
    {
        float strength;
        float rewardRisk;
        float bigPicture;
        float retracement;
        float timeLevel;
        float arrival;
        float totalScore;

        public float Strength
        {
            get { return strength; }
            set { strength = value; }
        }
       

        public float RewardRisk
        {
            get { return rewardRisk; }
            set { rewardRisk = value; }
        }
      

        public float BigPicture
        {
            get { return bigPicture; }
            set { bigPicture = value; }
        }
        

        public float Retracement
        {
            get { return retracement; }
            set { retracement = value; }
        }
       

        public float TimeLevel
        {
            get { return timeLevel; }
            set { timeLevel = value; }
        }
      

        public float Arrival
        {
            get { return arrival; }
            set { arrival = value; }
        }
      

        /// <summary>
        /// Stored like the others and not computed from the six other scores here, so callers must
        /// set it themselves.
        /// </summary>
        public float TotalScore
        {
            get { return totalScore; }
            set { totalScore = value; }
        }
    }
    #endregion   
}
