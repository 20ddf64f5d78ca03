using OBROTRA.Util.Enums;

namespace OBROTRA.DataAccess.Entidade
{
    public static class Enumerados
    {
        /// <summary>
        /// Entity roles (EntityRole.IDEntityRole) that have an Attribute table of their own.
        /// </summary>
        public enum RoleType
        {
            AttributeSupplier = EnumEntidadeTipoContencioso.Supplier,
            AttributeCourt = EnumEntidadeTipoContencioso.Court,
            AttributeWarehouse = EnumEntidadeTipoContencioso.Warehouse,
            AttributeVersus = EnumEntidadeTipoContencioso.Versus,
            AttributeWitness = EnumEntidadeTipoContencioso.Witness,
            AttributeEmployee = EnumEntidadeTipoContencioso.Employee,
            AttributeBank = EnumEntidadeTipoContencioso.Bank,
            AttributeEntityBiling = EnumEntidadeTipoContencioso.EntityBiling,
            AttributeCustomer = EnumEntidadeTipoContencioso.Customer,
            AttributePatient = EnumEntidadeTipoContencioso.Patient,
            AttributeJurist = EnumEntidadeTipoContencioso.Jurist
        }
    }
}
