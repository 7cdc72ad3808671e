/*
 * Checks the premiums that the static Process calculator gives for the base policy and for each
 * rider, by amount, age and, for the critical illness riders, gender. The rider methods answer a
 * result with Value, IsError and Message. The tests pin exact premiums at chosen ages. They also
 * require an error with a zero Value and a non-empty Message for an age outside the bands, an
 * unknown plan or a non-positive amount.
 */
using EApp.Web.Common.Calculator;
using Xunit;

namespace EApp.Tests
{
    public class CalculatorTests
    {
        [Fact]
        public void BasePremiumFollowsTheAgeBandAndIsZeroOutsideTheEntryAges()
        {
            // At 30, a 500 million sum insured costs 7 million, which is 1.4%. At 31 it costs 9
            // million, which is 1.8%, so a band boundary falls between these two ages.
            Assert.Equal(7000000, Process.PhiBaoHiemCoBan(500000000, 30));
            Assert.True(Process.PhiBaoHiemCoBan(500000000, 30) > 6000000);
            Assert.Equal(9000000, Process.PhiBaoHiemCoBan(500000000, 31));
            // The base premium has no error result: it answers plain 0, both above the entry ages
            // (66 here) and for a zero sum insured.
            Assert.Equal(0, Process.PhiBaoHiemCoBan(500000000, 66));
            Assert.Equal(0, Process.PhiBaoHiemCoBan(0, 30));
        }

        [Fact]
        public void CriticalIllnessRidersRateMenAndWomenApart()
        {
            // Process.Nam and the value 0 give different rates: for 100 million at 30 they give
            // 180,000 and 160,000.
            Assert.Equal(180000, Process.BHBT_BenhHiemNgheo(100000000, 30, Process.Nam).Value);
            Assert.Equal(160000, Process.BHBT_BenhHiemNgheo(100000000, 30, 0).Value);
            Assert.Equal(450000, Process.BHBT_BenhHiemNgheo(100000000, 36, Process.Nam).Value);
            Assert.Equal(130000, Process.BHBT_BenhHiemNgheo_CI20(100000000, 30, Process.Nam).Value);
            Assert.Equal(110000, Process.BHBT_BenhHiemNgheo_CI20(100000000, 30, 0).Value);
        }

        [Fact]
        public void HospitalRiderPremiumComesFromThePlanAndAgeBand()
        {
            // The hospital rider takes a plan number, not an amount, and plan 4 lies outside the
            // plans it knows.
            Assert.Equal(800000, Process.BHBT_NamVien(1, 30).Value);
            Assert.Equal(1200000, Process.BHBT_NamVien(1, 46).Value);
            Assert.Equal(2800000, Process.BHBT_NamVien(3, 30).Value);

            var unknownPlan = Process.BHBT_NamVien(4, 30);
            Assert.True(unknownPlan.IsError);
            Assert.Equal(0, unknownPlan.Value);
            Assert.False(string.IsNullOrEmpty(unknownPlan.Message));
        }

        [Fact]
        public void AccidentAndIncomeRidersFollowTheAgeBand()
        {
            // The first argument is the rider amount and the second is the sum insured. At 17 the
            // accident rider still prices, while the income rider below refuses age 17.
            Assert.Equal(150000, Process.BHBT_TV_TTTBVV(100000000, 500000000, 30).Value);
            Assert.Equal(100000, Process.BHBT_TV_TTTBVV(100000000, 500000000, 17).Value);
            Assert.Equal(90000, Process.BHBT_TTVV(100000000, 500000000, 30).Value);
            Assert.Equal(550000, Process.BHBT_HoTroThuNhap(100000000, 500000000, 46).Value);
        }

        [Fact]
        public void AnAgeOutsideTheEntryAgesOrANonPositiveAmountIsAnError()
        {
            // Every case here, whatever the rider or the cause, must fail in the same way.
            foreach (var result in new[]
            {
                Process.BHBT_BenhHiemNgheo(100000000, 61, Process.Nam),
                Process.BHBT_BenhHiemNgheo_CI20(100000000, 61, 0),
                Process.BHBT_NamVien(2, 61),
                Process.BHBT_TV_TTTBVV(100000000, 500000000, 66),
                Process.BHBT_TTVV(100000000, 500000000, 66),
                Process.BHBT_HoTroThuNhap(100000000, 500000000, 17),
                Process.BHBT_BenhHiemNgheo(0, 30, Process.Nam),
                Process.BHBT_TTVV(-1, 500000000, 30)
            })
            {
                Assert.True(result.IsError);
                Assert.Equal(0, result.Value);
                Assert.False(string.IsNullOrEmpty(result.Message));
            }
        }
    }
}
