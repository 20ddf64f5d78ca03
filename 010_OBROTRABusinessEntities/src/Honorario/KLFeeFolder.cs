/*
 * Plain data holder linking a fee to a folder, with a value and a currency value.
 */
namespace OBROTRA.BusinessEntities.Honorario
{
    public class KLFeeFolder
    {
        public int IDFee { get; set; }
        public int IDKLFolder { get; set; }
        public decimal Value { get; set; }
        public decimal CurrencyValue { get; set; }
    }
}
