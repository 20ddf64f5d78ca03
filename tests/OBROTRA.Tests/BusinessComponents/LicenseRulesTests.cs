using OBROTRA.BusinessComponents.License;
using Xunit;

namespace OBROTRA.Tests.BusinessComponents
{
    /// <summary>
    /// 004's licence rules as 007's licence activation calls them (License.cs: IsNifValid, then HavePUKValid), against
    /// the master database: the shipped company holds no licence (PinId 0) and no PUK exists, so both refuse.
    /// </summary>
    public class LicenseRulesTests
    {
        const string CompanyNif = "501 234 560";

        [Fact]
        public void NifCheckRefusesACompanyWithoutLicence()
        {
            Assert.False(LicenseRules.IsNifValid(CompanyNif));
            Assert.False(LicenseRules.IsNifValid("501234560"));
        }

        [Fact]
        public void PukCheckRefusesWithoutALicencedPuk()
        {
            Assert.False(LicenseRules.HavePUKValid("501234560", "ABY82-0000-0000"));
        }
    }
}
