/*
 * Gathers the form's Code and one option list for each select box into one object. Entries are Id
 * and Name pairs, except that additional-sum choices also carry a Multiplier and riders carry a
 * Code. Nothing here creates the lists, so each one stays null until a caller fills it.
 */
using System.Collections.Generic;

namespace EApp.Model
{
    /// <summary>
    /// What the illustration form needs: its code and the lookup lists of its select boxes.
    /// </summary>
    public class FormBMHIllustrationModel
    {
        public string Code { get; set; }
        public List<IdentityTypeModel> IdentityTypeModels { get; set; }
        public List<MarialStatusModel> MarialStatusModels { get; set; }
        public List<CareerGroupModel> CareerGroupModels { get; set; }
        public List<CountryModel> CountryModels { get; set; }
        public List<PersonRelationshipModel> PersonRelationshipModels { get; set; }
        public List<BMHInterestModel> InterestModels { get; set; }
        public List<BMHAgeExpireModel> AgeExpireModels { get; set; }
        public List<AdditionalInsuranceMoneyModel> AdditionalInsuranceMoneyModels { get; set; }
        public List<InsuranceModel> InsuranceModels { get; set; }
        public List<InsuranceMoreModel> InsuranceMoreModels { get; set; }
    }
}
