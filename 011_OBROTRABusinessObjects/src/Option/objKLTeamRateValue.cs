/*
 * Plain data object holding a Rate and a RateUrgency per IDCurrency; nothing here derives either
 * value from the other.
 */
namespace OBROTRA.BusinessObjects.Option
{
    public class objKLTeamRateValue
    {
        public int IDKLTeamRateValue { get; set; }
        public int? IDKLTeamRate { get; set; }
        public int? IDCurrency { get; set; }
        public decimal? Rate { get; set; }
        public decimal? RateUrgency { get; set; }
    }
}
