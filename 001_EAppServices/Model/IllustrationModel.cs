/*
 * Holds one illustration under a decimal Id. The buyer is referenced through PersonBuyInsuranceId
 * or OrganizationBuyInsuranceId, and both are nullable. The beneficiary, rider and plan-money
 * models point back here through a nullable decimal IllustrationId. Insurance_Total and
 * Insurance_TotalMore are nullable, while the other amounts are plain values that default to 0.
 */
using System;

namespace EApp.Model
{
    /// <summary>
    /// A benefit illustration: the product, its sums and premiums, and its buyer.
    /// </summary>
    public class IllustrationModel
    {
        public decimal Id { get; set; }
        public decimal? PersonBuyInsuranceId { get; set; }
        public decimal? OrganizationBuyInsuranceId { get; set; }
        public decimal InsuranceId { get; set; }
        public decimal InterestID { get; set; }
        public decimal AgeExpireID { get; set; }
        public int Insurance_Age { get; set; }
        public decimal? Insurance_Total { get; set; }
        public decimal? Insurance_TotalMore { get; set; }
        public decimal Insurance_Feebase { get; set; }
        public decimal Insurance_DurationPaid { get; set; }
        public decimal Insurance_FeebaseMore { get; set; }
        public decimal Insurance_Feetime { get; set; }
        public int Insurance_Feerecuring { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
