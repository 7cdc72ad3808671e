/*
 * Holds an organisation buyer in two parts. The business details and contact channels come first;
 * from PersonRelationshipId on come the representative's name, birth day, identity and contact
 * details. Only Id and the timestamps are non-nullable. TaxUs is a nullable int here, whereas
 * PersonBuyInsuranceModel keeps it as a plain int that defaults to 0.
 */
using System;

namespace EApp.Model
{
    /// <summary>
    /// An organisation that buys the policy, with the person who represents it.
    /// </summary>
    public class OrganizationBuyInsuranceModel
    {
        public decimal Id { get; set; }
        public string OrgannizationName { get; set; }
        public string BusinessNum { get; set; }
        public DateTime? DateOfLicense { get; set; }
        public string TaxCode { get; set; }
        public string BusinessAreas { get; set; }
        public int? TaxUs { get; set; }
        public string AndressContact { get; set; }
        public string OrgannizationPhone1 { get; set; }
        public string OrgannizationPhone2 { get; set; }
        public string OrgannizationEmail { get; set; }
        public int? PersonRelationshipId { get; set; }
        public string FullName { get; set; }
        public DateTime? BirthDay { get; set; }
        public string IdentityNum { get; set; }
        public DateTime? Birth_Date { get; set; }
        public string Birth_Place { get; set; }
        public string Andress_Permanent { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
