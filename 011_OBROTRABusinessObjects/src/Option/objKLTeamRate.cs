/*
 * A rate record whose constructor creates an empty BindingList of objKLTeamRateValue. The list is
 * therefore not null on a new object, and it raises ListChanged when items are added or removed.
 */
using System.ComponentModel;

namespace OBROTRA.BusinessObjects.Option
{
    public class objKLTeamRate
    {
        public objKLTeamRate()
        {
            KLTeamRateValue = new BindingList<objKLTeamRateValue>();
        }

        public int IDKLTeamRate { get; set; }
        public string KLTeamRate { get; set; }
        public decimal? PercRateUrgency { get; set; }
        public int? DisplayOrder { get; set; }
        public bool? IsDefault { get; set; }

        public BindingList<objKLTeamRateValue> KLTeamRateValue { get; set; }
    }
}
