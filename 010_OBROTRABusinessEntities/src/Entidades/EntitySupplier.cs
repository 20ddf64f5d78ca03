/*
 * Holds a supplier attribute row for an entity: credit amount, payment condition and method,
 * business activity, the managing entity and notes. The constructor sets every id to -1, Credit to
 * zero and Notes to empty, so no property of a new supplier starts null.
 */
namespace OBROTRA.BusinessEntities.Entidades
{
    public class EntitySupplier
    {
        public int IDAttributeSupplier
        {
            get;
            set;
        }

        public int IDEntity
        {
            get;
            set;
        }

        public decimal Credit
        {
            get;
            set;
        }

        public int IDPaymentCondition
        {
            get;
            set;
        }

        public int IDPaymentMethod
        {
            get;
            set;
        }

        public int IDBusinessActivity
        {
            get;
            set;
        }

        public int IDEntitySupplierManager
        {
            get;
            set;
        }

        public string Notes
        {
            get;
            set;
        }

        public EntitySupplier()
        {
            IDAttributeSupplier = -1;
            IDEntity = -1;
            Credit = decimal.Zero;
            IDPaymentCondition = -1;
            IDPaymentMethod = -1;
            IDBusinessActivity = -1;
            IDEntitySupplierManager = -1;
            Notes = string.Empty;
        }
    }
}
