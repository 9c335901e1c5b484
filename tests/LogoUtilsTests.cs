/*
 * Pins the string and mapping helpers of cLogoUtils to fixed inputs and their expected values:
 * code increments, ERP table and view names built from firm and period numbers, approval texts
 * mapped to status numbers, and the settings' currency descriptions mapped to currency numbers.
 */
using IntegrationLib;
using Xunit;

namespace SMIntegration.Tests
{
    public class LogoUtilsTests
    {
        /// <summary>
        /// Each case pairs a code with the one expected to follow it. For example, AZ becomes BA
        /// when the last place wraps and carries.
        /// </summary>
        [Theory]
        [InlineData("AB09", "AB10")]
        [InlineData("AZ", "BA")]
        [InlineData("999", "A00")]
        [InlineData("Z9", "ZA")]
        public void NextCode_AdvancesLikeAnOdometer(string code, string next)
        {
            Assert.Equal(next, cLogoUtils.NextCode(code));
        }

        [Fact]
        public void TableNames_PadFirmAndPeriod()
        {
            // Firm numbers are padded to three digits and periods to two. A four-digit firm number
            // is expected to leave the firm part empty.
            Assert.Equal("LG_005_ITEMS", cLogoUtils.TableNameWithFirm("5", "ITEMS"));
            Assert.Equal("LG_042_01_STLINE", cLogoUtils.TableNameWithFirmPlusPeriod("42", "1", "STLINE"));
            Assert.Equal("LV_123_10_GNTOTST", cLogoUtils.TableViewNameWithFirmPlusPeriod("123", "10", "GNTOTST"));
            Assert.Equal("LG__ITEMS", cLogoUtils.TableNameWithFirm("1234", "ITEMS"));
        }

        [Fact]
        public void GetStatus_MapsApprovalTexts()
        {
            Assert.Equal(1, cLogoUtils.GetStatus("Öneri"));
            Assert.Equal(2, cLogoUtils.GetStatus("Sevkedilemez"));
            Assert.Equal(4, cLogoUtils.GetStatus("Sevkedilebilir"));
            // Any text other than the three known ones maps to 0.
            Assert.Equal(0, cLogoUtils.GetStatus("x"));
        }

        [Fact]
        public void CurrencyMappings_FollowTheSettingsDescriptions()
        {
            Assert.Equal(0, cLogoUtils.GetKullanilacakParaBirimiGENEL(Helper.ParaBirimiGenel.TL.GetDescription()));
            Assert.Equal(1, cLogoUtils.GetKullanilacakParaBirimiGENEL(Helper.ParaBirimiGenel.USD.GetDescription()));
            Assert.Equal(2, cLogoUtils.GetKullanilacakParaBirimiGENEL(Helper.ParaBirimiGenel.IslemDovizi.GetDescription()));
            Assert.Equal(3, cLogoUtils.GetKullanilacakParaBirimiGENEL(Helper.ParaBirimiGenel.EURO.GetDescription()));
            Assert.Equal(0, cLogoUtils.GetKullanilacakParaBirimiSATIR(Helper.ParaBirimiSatir.YerelParaBirimi.GetDescription()));
            Assert.Equal(4, cLogoUtils.GetKullanilacakParaBirimiSATIR(Helper.ParaBirimiSatir.FiyatlandirmaDovizi.GetDescription()));
            Assert.Equal(1, cLogoUtils.GetKullanilacakParaBirimiSATIR(Helper.ParaBirimiSatir.GenelParaBirimi.GetDescription()));
        }
    }
}
