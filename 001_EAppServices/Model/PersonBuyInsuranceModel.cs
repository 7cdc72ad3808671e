/*
 * Holds an individual buyer's personal, identity, work and contact details, with both a permanent
 * and a foreign address. TaxUs is a plain int, so an unset value reads as 0 rather than null; Id
 * and the two timestamps are also non-nullable. Lookup ids mix types: MarialStatusId and
 * IdentityTypeId are decimal?, while CountryId, PersonRelationshipId and CareerGroupId are int?.
 */
using System;

namespace EApp.Model
{
    /// <summary>
    /// A person who buys the policy.
    /// </summary>
    public class PersonBuyInsuranceModel
    {
        public decimal Id { get; set; }
        public string FullName { get; set; }
        public int? Gender { get; set; }
        public DateTime? BirthDay { get; set; }
        public decimal? MarialStatusId { get; set; }
        public decimal? IdentityTypeId { get; set; }
        public string IdentityNum { get; set; }
        public DateTime? IdentityDate { get; set; }
        public string IdentityPlace { get; set; }
        public int? CountryId { get; set; }
        public int? PersonRelationshipId { get; set; }
        public int? CareerGroupId { get; set; }
        public string CareerDetail { get; set; }
        public string WorkPlace { get; set; }
        public string IncomeAverage { get; set; }
        public string Email { get; set; }
        public string Andress_Permanent { get; set; }
        public string Andress_Foreign { get; set; }
        public int TaxUs { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
