/*
 * Holds the insured person's details for one illustration, linked by the nullable IllustrationId.
 * Only Id and the two timestamps are non-nullable. Every other field is a string or a nullable
 * value, so anything not set stays null rather than taking a default. Lookup choices are kept as
 * decimal ids, and IncomeAverage is text, not a number.
 */
using System;

namespace EApp.Model
{
    /// <summary>
    /// The insured person of an illustration.
    /// </summary>
    public class InsuranceBeneficiaryModel
    {
        public decimal Id { get; set; }
        public decimal? IllustrationId { get; set; }
        public string FullName { get; set; }
        public decimal? PersonRelationshipId { get; set; }
        public int? Gender { get; set; }
        public DateTime? BirthDay { get; set; }
        public decimal? IdentityTypeId { get; set; }
        public string Identity_Num { get; set; }
        public DateTime? Identity_Date { get; set; }
        public string Identity_Place { get; set; }
        public decimal? CountryId { get; set; }
        public decimal? MarialStatusId { get; set; }
        public decimal? CareerGroupId { get; set; }
        public string CareerDetail { get; set; }
        public string WorkPlace { get; set; }
        public string IncomeAverage { get; set; }
        public string Email { get; set; }
        public string Andress_Permanent { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
