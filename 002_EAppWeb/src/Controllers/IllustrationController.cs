/*
 * Runs an insurance illustration form in ASP.NET MVC. Index loads the lookup lists from the
 * services into a new form model. Actions takes the posted form and validates it. It prices the
 * main cover and each selected rider through Process, then saves the buyer, illustration,
 * beneficiary, rider and plan-money rows in that order, passing each new id to the next. Before
 * validating, Actions stores three ages in instance fields, and ValidateForm reads them to decide
 * which fields are required. Every Process* helper stamps timestamps, serializes to JSON and calls
 * a service Create. The other JSON actions expose single Process calculations and a PDF mailer to
 * the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using EApp.Utils;
using Newtonsoft.Json;
using EApp.Services;
using EApp.Model;
using EApp.Web.Common.Calculator;
using EApp.Web.Common.Email;

namespace EApp.Web.Controllers
{
    /// <summary>
    /// Controller behind the illustration screens. Actions and the calculator endpoints answer with
    /// JSON. Inside Actions, a status code of "00" means a step passed, and any other code is
    /// returned to the client as it stands.
    /// </summary>
    public class IllustrationController : BaseController
    {
        /// <summary>
        /// Beneficiary age in whole years, set in Actions as days since birth divided by 365 with
        /// integer division. ValidateForm reads it to require identity place, work place and phone
        /// only from 18 upward. Actions must therefore set it before each validation call, or the
        /// previous value would decide those rules.
        /// </summary>
        private int beneficiaryAge;
        /// <summary>
        /// Individual buyer's age, worked out the same way from BuyBirthDay. For example, 6569 days
        /// gives 17 and 6570 days gives 18. ValidateForm uses it only for TypeBuyInsurance 1, to
        /// make identity place, work place and phone mandatory from 18.
        /// </summary>
        private int buyAge;
        /// <summary>
        /// Age of the person named for an organization buyer, taken from OrgannizationBirthDay by
        /// the same days-over-365 rule. ValidateForm reads it only for TypeBuyInsurance 2, where
        /// birth place and phone become mandatory from 18.
        /// </summary>
        private int personOrganigationAge;

        // GET: Illustration
        public ActionResult Index()
        {
            // The form is shown only to a logged-in user whose user name is non-empty. Everyone
            // else is redirected to the site root before any lookup service is called.
            var loginItem = LoginItem();

            if (loginItem == null || string.IsNullOrEmpty(loginItem.USERNAME))
            {
                return Redirect("/");
            }
            loginItem.LoginFail = GetLoginFail();


            // Each page load gives the form model a fresh GUID in Code, so two renderings never
            // share a code.
            var model = new FormBMHIllustrationModel();
            model.Code = Guid.NewGuid().ToString();

            //BEGIN : IdentityType Data
            var responseIdentityType = IdentityTypeServices.GetAll();
            // Each lookup service returns its rows as a JSON string in Data, which is deserialized
            // into the typed list the view binds to. The blocks below repeat this
            // call-then-deserialize pattern for every lookup list the form needs.
            model.IdentityTypeModels = JsonConvert.DeserializeObject<List<IdentityTypeModel>>(responseIdentityType.Data);
            //END : IdentityType Data

            //BEGIN : MarialStatus Data
            var responseMarialStatus = MarialStatusServices.GetAll();
            model.MarialStatusModels = JsonConvert.DeserializeObject<List<MarialStatusModel>>(responseMarialStatus.Data);
            //END : MarialStatus Data

            //BEGIN : CareerGroup Data
            var responseCareerGroup = CareerGroupServices.GetAll();
            model.CareerGroupModels = JsonConvert.DeserializeObject<List<CareerGroupModel>>(responseCareerGroup.Data);
            //END : CareerGroup Data

            //BEGIN : Country Data
            var responseCountry = CountryServices.GetAll();
            model.CountryModels = JsonConvert.DeserializeObject<List<CountryModel>>(responseCountry.Data);
            //END : Country Data

            //BEGIN : PersonRelationship Data
            var responsePersonRelationship = PersonRelationshipServices.GetAll();
            model.PersonRelationshipModels = JsonConvert.DeserializeObject<List<PersonRelationshipModel>>(responsePersonRelationship.Data);
            //END : PersonRelationship Data

            //BEGIN : Interest Data
            var responseInterest = InterestServices.GetAll();
            model.InterestModels = JsonConvert.DeserializeObject<List<BMHInterestModel>>(responseInterest.Data);
            //END : Interest Data

            //BEGIN : AgeExpire Data
            var responseAgeExpires = AgeExpireServices.GetAll();
            model.AgeExpireModels = JsonConvert.DeserializeObject<List<BMHAgeExpireModel>>(responseAgeExpires.Data);
            //END : AgeExpire Data

            //BEGIN : AdditionalInsuranceMoney
            var responseAdditionalInsuranceMoney = AdditionalInsuranceMoneyServices.GetAll();
            model.AdditionalInsuranceMoneyModels = JsonConvert.DeserializeObject<List<AdditionalInsuranceMoneyModel>>(responseAdditionalInsuranceMoney.Data);
            //END : AdditionalInsuranceMoney

            //BEGIN : Insurance
            var responseInsurances = InsuranceServices.GetAll();
            model.InsuranceModels = JsonConvert.DeserializeObject<List<InsuranceModel>>(responseInsurances.Data);
            //END : Insurance

            //BEGIN : InsuranceMore
            var responseInsuranceMores = InsuranceMoreServices.GetAll();
            model.InsuranceMoreModels = JsonConvert.DeserializeObject<List<InsuranceMoreModel>>(responseInsuranceMores.Data);
            //END : InsuranceMore


            return View(model);
        }

        /// <summary>
        /// Handles the posted form. Only the Create action does any work; every other DoAction
        /// value falls through to the Success response at the end. The method returns at the first
        /// failure in validation, rider pricing or saving, with that step's response. Any exception
        /// becomes the generic Exception status.
        /// </summary>
        [HttpPost]
        public JsonResult Actions()
        {
            #region Declare

            // Multiplier for the adult limit on the two riders that share chiPhiNhapQuaMucBD: from
            // age 18, their running total may reach Insurance_Total times this value.
            var _heSoTongBH = 5;
            decimal personBuyInsuranceId = 0;
            decimal organizationBuyInsuranceId = 0;
            // Stays 0 until the illustration row is saved near the end. The rider rows built in
            // the pricing loop get their illustration id later, in the save loop.
            decimal illustrationId = 0;
            // _age is the beneficiary's age as a difference of calendar years and drives the base
            // fee and most rider prices. _ageND is the buyer's age worked out the same way, and
            // only BHBT_HoTroThuNhap uses it.
            var _age = 0;
            var _ageND = 0;

            string _buyFullname = "";
            decimal _buyMarialStatusId = 0;
            int _buyGender = -1;
            string _buyBirthDay = "";
            decimal _buyIdentityTypeId = 0;
            string _buyIdentityNum = "";
            string _buyIdentityDate = "";
            string _buyIdentityPlace = "";
            decimal _buyCountryId = 0;
            decimal _buyPersonRelationshipId = 0;
            decimal _buyCareerGroupId = 0;
            string _buyCareerDetail = "";
            string _buyWorkPlace = "";
            string _buyIncomeAverage = "";
            string _buyEmail = "";
            string _buyAndressPermanent = "";
            int _buyTaxUs = 0;
            string _buyAndressContact = "";
            string _buyPhone1 = "";
            string _buyPhone2 = "";

            string _OrgannizationName = "";
            string _BusinessNum = "";
            string _DateOfLicense = "";
            string _TaxCode = "";
            string _BusinessAreas = "";
            int _TaxUs = 0;
            string _AndressContact = "";
            string _OrgannizationPhone1 = "";
            string _OrgannizationPhone2 = "";
            string _OrgannizationEmail = "";
            string _PersonRelationshipId = "";
            string _OrgannizationFullName = "";
            string _OrgannizationBirthDay = "";
            string _OrgannizationIdentityNum = "";
            string _OrgannizationBirthDate = "";
            string _OrgannizationBirthPlace = "";
            string _OrgannizationAndressPermanent = "";
            string _OrgannizationPhone = "";
            string _OrgEmail = "";

            decimal _BMH_InsuranceId = 0;
            decimal _BMH_InterestId = 0;
            decimal _BMH_AgeExpireID = 0;
            // Total and fee recurring default to -1 rather than 0. A missing posted value
            // therefore fails ValidateForm's "< 0" checks instead of passing as zero.
            decimal _BMH_Insurance_Total = -1;
            decimal _BMH_Insurance_TotalMore = 0;
            decimal _BMH_Insurance_FeeBase = 0;
            decimal _BMH_Insurance_DurationPaid = 0;
            decimal _BMH_Insurance_FeeBaseMore = 0;
            decimal _BMH_Insurance_FeeTime = 0;
            int _BMH_Insurance_FeeRecuring = -1;
            int _AdditionalInsuranceMone = 0;

            string _beneficiaryFullname = "";
            string _beneficiaryPersonRelationshipId = "";
            int _beneficiaryGender = -1;
            string _beneficiaryBirth = "";
            string _beneficiaryIdentityTypeId = "";
            string _beneficiaryIdentityNum = "";
            string _beneficiaryIdentityDate = "";
            string _beneficiaryIdentityPlace = "";
            string _beneficiaryCountryId = "";
            string _beneficiaryMarialStatusId = "";
            string _beneficiaryCareerGroupId = "";
            string _beneficiaryCareerDetail = "";
            string _beneficiaryWorkPlace = "";
            string _beneficiaryIncomeAverage = "";
            string _beneficiaryEmail = "";
            string _beneficiaryAndressPermanent = "";
            string _beneficiaryPhone1 = "";
            string _beneficiaryPhone2 = "";


            #endregion

            try
            {
                switch (DoAction)
                {
                    case StaticEnum.ActionType.Create:

                        #region Mapping Data

                        // The buyer type picks which buyer block is validated and saved: 1 for an
                        // individual, 2 for an organization. A blank value gives 0, which skips
                        // both buyer blocks and saves no buyer row.
                        int TypeBuyInsurance = (!string.IsNullOrEmpty(Request["TypeBuyInsurance"]) && !string.IsNullOrWhiteSpace(Request["TypeBuyInsurance"])) ? ConvertUtil.ToInt32(Request["TypeBuyInsurance"]) : 0;
                        //Data person
                        _buyFullname = Request["BuyFullname"];
                        // Pattern for numeric fields: a blank or whitespace value falls back to a
                        // default (0 for ids, -1 for gender) and never reaches the converter.
                        _buyMarialStatusId = (!string.IsNullOrEmpty(Request["BuyMarialStatusId"]) && !string.IsNullOrWhiteSpace(Request["BuyMarialStatusId"])) ? Convert.ToDecimal(Request["BuyMarialStatusId"]) : 0;
                        _buyGender = (!string.IsNullOrEmpty(Request["BuyGender"]) && !string.IsNullOrWhiteSpace(Request["BuyGender"])) ? ConvertUtil.ToInt32(Request["BuyGender"]) : -1;
                        _buyBirthDay = Request["BuyBirthDay"];
                        // Integer division truncates, so for example 6569 days is 17.99 and gives
                        // 17. This value feeds only the required-field rules, not the pricing.
                        buyAge = DateTime.Today.Subtract(ConvertUtil.ToDateTime(_buyBirthDay)).Days / 365;
                        _buyIdentityTypeId = (!string.IsNullOrEmpty(Request["BuyIdentityTypeId"]) && !string.IsNullOrWhiteSpace(Request["BuyIdentityTypeId"])) ? ConvertUtil.ToDecimal(Request["BuyIdentityTypeId"]) : 0;
                        _buyIdentityNum = Request["BuyIdentityNum"];
                        _buyIdentityDate = Request["BuyIdentityDate"];
                        _buyIdentityPlace = Request["BuyIdentityPlace"];
                        _buyCountryId = (!string.IsNullOrEmpty(Request["BuyCountryId"]) && !string.IsNullOrWhiteSpace(Request["BuyCountryId"])) ? ConvertUtil.ToDecimal(Request["BuyCountryId"]) : 0;
                        _buyPersonRelationshipId = (!string.IsNullOrEmpty(Request["BuyPersonRelationshipId"]) && !string.IsNullOrWhiteSpace(Request["BuyPersonRelationshipId"])) ? ConvertUtil.ToDecimal(Request["BuyPersonRelationshipId"]) : 0;
                        _buyCareerGroupId = (!string.IsNullOrEmpty(Request["BuyCareerGroupId"]) && !string.IsNullOrWhiteSpace(Request["BuyCareerGroupId"])) ? ConvertUtil.ToDecimal(Request["BuyCareerGroupId"]) : 0;
                        _buyCareerDetail = Request["BuyCareerDetail"];
                        _buyWorkPlace = Request["BuyWorkPlace"];
                        _buyIncomeAverage = Request["BuyIncomeAverage"];
                        _buyEmail = Request["BuyEmail"];
                        _buyAndressPermanent = Request["BuyAndressPermanent"];
                        // Only a converted value of 0 or 1 is kept for the US-tax flag. Any other
                        // result becomes -1. For individual buyers that -1 is copied into the
                        // model as it stands.
                        _buyTaxUs = (ConvertUtil.ToInt32(Request["BuyTaxUs"]) == 1 || ConvertUtil.ToInt32(Request["BuyTaxUs"]) == 0) ? ConvertUtil.ToInt32(Request["BuyTaxUs"]) : -1;
                        _buyAndressContact = Request["BuyAndressContact"];
                        _buyPhone1 = Request["BuyPhone1"];
                        _buyPhone2 = Request["BuyPhone2"];

                        //Data Organization
                        _OrgannizationName = Request["OrgannizationName"];
                        _BusinessNum = Request["BusinessNum"];
                        _DateOfLicense = Request["DateOfLicense"];
                        _TaxCode = Request["TaxCode"];
                        _BusinessAreas = Request["BusinessAreas"];
                        // Same 0-or-1 rule for the organization. Here ValidateForm rejects a -1
                        // under the TaxUs field name.
                        _TaxUs = (ConvertUtil.ToInt32(Request["TaxUs"]) == 1 || ConvertUtil.ToInt32(Request["TaxUs"]) == 0) ? ConvertUtil.ToInt32(Request["TaxUs"]) : -1;
                        _AndressContact = Request["AndressContact"];
                        _OrgannizationPhone1 = Request["OrgannizationPhone1"];
                        _OrgannizationPhone2 = Request["OrgannizationPhone2"];
                        _OrgannizationEmail = Request["OrgannizationEmail"];
                        _PersonRelationshipId = Request["PersonRelationshipId"];
                        _OrgannizationFullName = Request["OrgannizationFullName"];
                        _OrgannizationBirthDay = Request["OrgannizationBirthDay"];
                        // Worked out even for individual buyers, because the organization block is
                        // always mapped. ValidateForm reads it only when the type is 2.
                        personOrganigationAge = DateTime.Today.Subtract(ConvertUtil.ToDateTime(_OrgannizationBirthDay)).Days / 365;
                        _OrgannizationIdentityNum = Request["OrgannizationIdentityNum"];
                        _OrgannizationBirthDate = Request["OrgannizationBirthDate"];
                        _OrgannizationBirthPlace = Request["OrgannizationBirthPlace"];
                        _OrgannizationAndressPermanent = Request["OrgannizationAndressPermanent"];
                        _OrgannizationPhone = Request["OrgannizationPhone"];
                        _OrgEmail = Request["OrgEmail"];

                        //Data BMH

                        _BMH_InsuranceId = (!string.IsNullOrEmpty(Request["BMH_InsuranceId"]) && !string.IsNullOrWhiteSpace(Request["BMH_InsuranceId"])) ? ConvertUtil.ToDecimal(Request["BMH_InsuranceId"]) : 0;
                        _BMH_InterestId = (!string.IsNullOrEmpty(Request["BMH_InterestId"]) && !string.IsNullOrWhiteSpace(Request["BMH_InterestId"])) ? ConvertUtil.ToDecimal(Request["BMH_InterestId"]) : 0;
                        _BMH_AgeExpireID = (!string.IsNullOrEmpty(Request["BMH_AgeExpireID"]) && !string.IsNullOrWhiteSpace(Request["BMH_AgeExpireID"])) ? ConvertUtil.ToDecimal(Request["BMH_AgeExpireID"]) : 0;
                        _BMH_Insurance_Total = (!string.IsNullOrEmpty(Request["BMH_Insurance_Total"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_Total"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_Total"]) : -1;
                        _BMH_Insurance_TotalMore = (!string.IsNullOrEmpty(Request["BMH_Insurance_TotalMore"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_TotalMore"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_TotalMore"]) : 0;
                        _BMH_Insurance_FeeBase = (!string.IsNullOrEmpty(Request["BMH_Insurance_FeeBase"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_FeeBase"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_FeeBase"]) : 0;
                        _BMH_Insurance_DurationPaid = (!string.IsNullOrEmpty(Request["BMH_Insurance_DurationPaid"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_DurationPaid"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_DurationPaid"]) : 0;
                        _BMH_Insurance_FeeBaseMore = (!string.IsNullOrEmpty(Request["BMH_Insurance_FeeBaseMore"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_FeeBaseMore"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_FeeBaseMore"]) : 0;
                        _BMH_Insurance_FeeTime = (!string.IsNullOrEmpty(Request["BMH_Insurance_FeeTime"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_FeeTime"])) ? ConvertUtil.ToDecimal(Request["BMH_Insurance_FeeTime"]) : 0;
                        _BMH_Insurance_FeeRecuring = (!string.IsNullOrEmpty(Request["BMH_Insurance_FeeRecuring"]) && !string.IsNullOrWhiteSpace(Request["BMH_Insurance_FeeRecuring"])) ? ConvertUtil.ToInt32(Request["BMH_Insurance_FeeRecuring"]) : -1;
                        // Multiplier for the additional cover. Further down, it replaces whatever
                        // BMH_Insurance_TotalMore was posted.
                        _AdditionalInsuranceMone = (!string.IsNullOrEmpty(Request["AdditionalInsuranceMone"]) && !string.IsNullOrWhiteSpace(Request["AdditionalInsuranceMone"])) ? ConvertUtil.ToInt32(Request["AdditionalInsuranceMone"]) : 0;

                        //Data Beneficiary
                        _beneficiaryFullname = Request["BeneficiaryFullName"];
                        _beneficiaryPersonRelationshipId = Request["BeneficiaryPersonRelationshipId"];
                        // Only an absent gender field maps to -1, which ValidateForm rejects.
                        // Unlike the buyer fields, an empty value here goes to the converter.
                        _beneficiaryGender = (Request["BeneficiaryGender"] != null) ? ConvertUtil.ToInt32(Request["BeneficiaryGender"]) : -1;
                        _beneficiaryBirth = Request["BeneficiaryBirth"];
                        // Sets the beneficiaryAge field that the age-dependent checks in
                        // ValidateForm read.
                        beneficiaryAge = DateTime.Today.Subtract(ConvertUtil.ToDateTime(_beneficiaryBirth)).Days / 365;

                        _beneficiaryIdentityTypeId = Request["BeneficiaryIdentityTypeId"];
                        _beneficiaryIdentityNum = Request["BeneficiaryIdentityNum"];
                        _beneficiaryIdentityDate = Request["BeneficiaryIdentityDate"];
                        _beneficiaryIdentityPlace = Request["BeneficiaryIdentityPlace"];
                        _beneficiaryCountryId = Request["BeneficiaryCountryId"];
                        _beneficiaryMarialStatusId = Request["BeneficiaryMarialStatusId"];
                        _beneficiaryCareerGroupId = Request["BeneficiaryCareerGroupId"];
                        _beneficiaryCareerDetail = Request["BeneficiaryCareerDetail"];
                        _beneficiaryWorkPlace = Request["BeneficiaryWorkPlace"];
                        _beneficiaryIncomeAverage = Request["BeneficiaryIncomeAverage"];
                        _beneficiaryEmail = Request["BeneficiaryEmail"];
                        _beneficiaryAndressPermanent = Request["BeneficiaryAndressPermanent"];
                        _beneficiaryPhone1 = Request["BeneficiaryPhone1"];
                        _beneficiaryPhone2 = Request["BeneficiaryPhone2"];


                        //Buy Insurance
                        var _personBuyInsuranceModel = new PersonBuyInsuranceModel();
                        // Numeric ids are copied only when positive, and dates only when text was
                        // posted, so unset members keep the model defaults. ValidateForm then
                        // reports a null BirthDay or IdentityDate as missing.
                        if (_buyMarialStatusId > 0)
                        {
                            _personBuyInsuranceModel.MarialStatusId = _buyMarialStatusId;
                        }
                        if (_buyBirthDay != null && !string.IsNullOrEmpty(_buyBirthDay))
                        {
                            _personBuyInsuranceModel.BirthDay = ConvertUtil.ToDateTime(_buyBirthDay);
                        }
                        if (_buyIdentityTypeId > 0)
                        {
                            _personBuyInsuranceModel.IdentityTypeId = _buyIdentityTypeId;
                        }
                        if (_buyIdentityDate != null && !string.IsNullOrEmpty(_buyIdentityDate))
                        {
                            _personBuyInsuranceModel.IdentityDate = ConvertUtil.ToDateTime(_buyIdentityDate);
                        }
                        if (_buyCountryId > 0)
                        {
                            _personBuyInsuranceModel.CountryId = ConvertUtil.ToInt32(_buyCountryId);
                        }
                        if (_buyCareerGroupId > 0)
                        {
                            _personBuyInsuranceModel.CareerGroupId = ConvertUtil.ToInt32(_buyCareerGroupId);
                        }
                        if (_buyPersonRelationshipId > 0)
                        {
                            _personBuyInsuranceModel.PersonRelationshipId = ConvertUtil.ToInt32(_buyPersonRelationshipId);
                        }
                        // Copied without a check, so a flag that was neither 0 nor 1 arrives as
                        // -1.
                        _personBuyInsuranceModel.TaxUs = _buyTaxUs;

                        _personBuyInsuranceModel.FullName = _buyFullname;
                        _personBuyInsuranceModel.Gender = _buyGender;
                        _personBuyInsuranceModel.IdentityNum = _buyIdentityNum;
                        _personBuyInsuranceModel.CareerDetail = _buyCareerDetail;
                        _personBuyInsuranceModel.IdentityPlace = _buyIdentityPlace;
                        _personBuyInsuranceModel.WorkPlace = _buyWorkPlace;
                        _personBuyInsuranceModel.IncomeAverage = _buyIncomeAverage;
                        _personBuyInsuranceModel.Email = _buyEmail;
                        _personBuyInsuranceModel.Andress_Permanent = _buyAndressPermanent;
                        // The contact address is stored in Andress_Foreign. ValidateForm reports
                        // this member under the BuyAndressContact form field.
                        _personBuyInsuranceModel.Andress_Foreign = _buyAndressContact;
                        _personBuyInsuranceModel.Phone1 = _buyPhone1;
                        _personBuyInsuranceModel.Phone2 = _buyPhone2;


                        // Built for every request, even for an individual buyer, because
                        // ValidateForm takes both buyer models and picks one by type.
                        var _organizationBuyInsuranceModel = new OrganizationBuyInsuranceModel
                        {
                            OrgannizationName = _OrgannizationName,
                            BusinessNum = _BusinessNum,
                            TaxCode = _TaxCode,
                            BusinessAreas = _BusinessAreas,
                            TaxUs = _TaxUs,
                            AndressContact = _AndressContact,
                            OrgannizationPhone1 = _OrgannizationPhone1,
                            OrgannizationPhone2 = _OrgannizationPhone2,
                            OrgannizationEmail = _OrgannizationEmail,
                            FullName = _OrgannizationFullName,
                            IdentityNum = _OrgannizationIdentityNum,
                            Birth_Place = _OrgannizationBirthPlace,
                            Andress_Permanent = _OrgannizationAndressPermanent,
                            Phone = _OrgannizationPhone,
                            Email = _OrgEmail,
                        };


                        // License date, relationship id and both dates are set only when non-empty
                        // text was posted. ValidateForm rejects a null DateOfLicense, BirthDay or
                        // Birth_Date for organization buyers.
                        if (!string.IsNullOrEmpty(_DateOfLicense))
                        {
                            _organizationBuyInsuranceModel.DateOfLicense = ConvertUtil.ToDateTime(_DateOfLicense);
                        }
                        if (!string.IsNullOrEmpty(_PersonRelationshipId))
                        {
                            _organizationBuyInsuranceModel.PersonRelationshipId = ConvertUtil.ToInt32(_PersonRelationshipId);
                        }
                        if (!string.IsNullOrEmpty(_OrgannizationBirthDay))
                        {
                            _organizationBuyInsuranceModel.BirthDay = ConvertUtil.ToDateTime(_OrgannizationBirthDay);
                        }
                        if (!string.IsNullOrEmpty(_OrgannizationBirthDate))
                        {
                            _organizationBuyInsuranceModel.Birth_Date = ConvertUtil.ToDateTime(_OrgannizationBirthDate);
                        }

                        //Illustration

                        var _illustrationModel = new IllustrationModel
                        {
                            InsuranceId = _BMH_InsuranceId,
                            InterestID = _BMH_InterestId,
                            AgeExpireID = _BMH_AgeExpireID,
                            Insurance_Total = _BMH_Insurance_Total,
                            Insurance_TotalMore = _BMH_Insurance_TotalMore,
                            Insurance_Feebase = _BMH_Insurance_FeeBase,
                            Insurance_DurationPaid = _BMH_Insurance_DurationPaid,
                            Insurance_FeebaseMore = _BMH_Insurance_FeeBaseMore,
                            Insurance_Feetime = _BMH_Insurance_FeeTime,
                            Insurance_Feerecuring = _BMH_Insurance_FeeRecuring,
                        };

                        //Insurance Beneficiary
                        var _insuranceBeneficiaryModel = new InsuranceBeneficiaryModel
                        {
                            FullName = _beneficiaryFullname,
                            Gender = _beneficiaryGender,
                            Identity_Num = _beneficiaryIdentityNum,
                            Identity_Place = _beneficiaryIdentityPlace,
                            CareerDetail = _beneficiaryCareerDetail,
                            WorkPlace = _beneficiaryWorkPlace,
                            IncomeAverage = _beneficiaryIncomeAverage,
                            Email = _beneficiaryEmail,
                            Andress_Permanent = _beneficiaryAndressPermanent,
                            Phone1 = _beneficiaryPhone1,
                            Phone2 = _beneficiaryPhone2,
                        };


                        // Beneficiary lookup ids are converted whenever the field is present at
                        // all, even when empty. The buyer ids above, by contrast, need a positive
                        // value. BirthDay and Identity_Date still need non-empty text.
                        if (_beneficiaryPersonRelationshipId != null)
                        {
                            _insuranceBeneficiaryModel.PersonRelationshipId = ConvertUtil.ToDecimal(_beneficiaryPersonRelationshipId);
                        }
                        if (_beneficiaryBirth != null && !string.IsNullOrEmpty(_beneficiaryBirth))
                        {
                            _insuranceBeneficiaryModel.BirthDay = ConvertUtil.ToDateTime(_beneficiaryBirth);
                        }
                        if (_beneficiaryIdentityTypeId != null)
                        {
                            _insuranceBeneficiaryModel.IdentityTypeId = ConvertUtil.ToDecimal(_beneficiaryIdentityTypeId);
                        }
                        if (_beneficiaryIdentityDate != null && !string.IsNullOrEmpty(_beneficiaryIdentityDate))
                        {
                            _insuranceBeneficiaryModel.Identity_Date = ConvertUtil.ToDateTime(_beneficiaryIdentityDate);
                        }
                        if (_beneficiaryCountryId != null)
                        {
                            _insuranceBeneficiaryModel.CountryId = ConvertUtil.ToDecimal(_beneficiaryCountryId);
                        }
                        if (_beneficiaryMarialStatusId != null)
                        {
                            _insuranceBeneficiaryModel.MarialStatusId = ConvertUtil.ToDecimal(_beneficiaryMarialStatusId);
                        }
                        if (_beneficiaryCareerGroupId != null)
                        {
                            _insuranceBeneficiaryModel.CareerGroupId = ConvertUtil.ToDecimal(_beneficiaryCareerGroupId);
                        }
                        #endregion

                        #region Validate

                        // The first validation checks the posted fee base. It also ensures the
                        // beneficiary BirthDay is non-null, which the age calculation just below
                        // reads through .Value.
                        var responseValidate = ValidateForm(TypeBuyInsurance, _personBuyInsuranceModel, _organizationBuyInsuranceModel, _illustrationModel, _insuranceBeneficiaryModel);
                        if (responseValidate.StatusCode != "00")
                        {
                            return Json(responseValidate, JsonRequestBehavior.AllowGet);
                        }

                        // Age from calendar years only: someone born late in the previous calendar
                        // year already counts as 1. This age is priced and stored as
                        // Insurance_Age. The days-based beneficiaryAge decides the required
                        // fields, so the two can differ near a birthday.
                        _age = DateTime.Now.Year - _insuranceBeneficiaryModel.BirthDay.Value.Year;

                        // Additional cover is the main total times the multiplier, but only for
                        // multipliers of 2 or more. For example, a total of 500,000,000 with
                        // multiplier 3 gives 1,500,000,000, while 0 or 1 gives 0.
                        if (_AdditionalInsuranceMone > 1)
                        {
                            _illustrationModel.Insurance_TotalMore = _illustrationModel.Insurance_Total * _AdditionalInsuranceMone;
                        }
                        else
                        {
                            _illustrationModel.Insurance_TotalMore = 0;
                        }

                        // Double copy of the main sum insured. The rider prices that depend on it
                        // take it in this form.
                        var doubleIllustrationInsuranceTotal = ConvertUtil.ToDouble(_illustrationModel.Insurance_Total);

                        // The base fee is always recomputed from the sum insured and _age,
                        // replacing the posted value.
                        _illustrationModel.Insurance_Feebase = ConvertUtil.ToDecimal(Process.PhiBaoHiemCoBan(doubleIllustrationInsuranceTotal, _age));
                        // The second validation runs the same checks again, so the computed fee is
                        // the one held to the fee-base minimum.
                        responseValidate = ValidateForm(TypeBuyInsurance, _personBuyInsuranceModel, _organizationBuyInsuranceModel, _illustrationModel, _insuranceBeneficiaryModel);
                        if (responseValidate.StatusCode != "00")
                        {
                            return Json(responseValidate, JsonRequestBehavior.AllowGet);
                        }

                        // Buyer's age for the income-support rider. ValidateForm has already
                        // required the matching BirthDay for types 1 and 2, so .Value has a value
                        // here. For any other type, _ageND stays 0.
                        if (TypeBuyInsurance == 1)
                        {
                            _ageND = DateTime.Now.Year - _personBuyInsuranceModel.BirthDay.Value.Year;
                        }
                        else if (TypeBuyInsurance == 2)
                        {
                            _ageND = DateTime.Now.Year - _organizationBuyInsuranceModel.BirthDay.Value.Year;
                        }
                        var listInsuranceMoreIllustration = new List<InsuranceMoreIllustrationModel>();

                        // Riders arrive as two parallel lists, ids and codes, which Utility turns
                        // into lists. Entry i of each list describes one rider. Nothing is priced
                        // or saved when the ids field is absent.
                        var strInsuranceMoreIds = Request["InsuranceMoreIds"];
                        var strInsuranceMoreCodes = Request["InsuranceMoreCodes"];
                        if (strInsuranceMoreIds != null)
                        {
                            var listInsuranceMoreIds = Utility.ConvertStringToListDecimal(strInsuranceMoreIds);
                            var listInsuranceMoreCodes = Utility.ConvertStringToList(strInsuranceMoreCodes);

                            // chiPhiNhapQuaMucBD starts at the additional cover and grows with the
                            // TV_TTTBVV and TTVV riders. tongBH starts at main plus additional
                            // cover and grows with each capped rider. CI20 sums the two
                            // BenhHiemNgheo riders. Each total is checked right after it grows, so
                            // a later rider can cross a limit an earlier one passed.
                            double chiPhiNhapQuaMucBD = ((_illustrationModel.Insurance_TotalMore == null) ? 0 : Convert.ToDouble(_illustrationModel.Insurance_TotalMore));
                            double tongBH = ((_illustrationModel.Insurance_Total == null) ? 0 : Convert.ToDouble(_illustrationModel.Insurance_Total)) + ((_illustrationModel.Insurance_TotalMore == null) ? 0 : Convert.ToDouble(_illustrationModel.Insurance_TotalMore));

                            double CI20 = 0;
                            // A code is skipped when it is blank, or when the ids list has no
                            // entry at the same index, so surplus codes are ignored.
                            for (int i = 0; i < listInsuranceMoreCodes.Count(); i++)
                            {
                                if (!string.IsNullOrEmpty(listInsuranceMoreCodes[i]) && !string.IsNullOrWhiteSpace(listInsuranceMoreCodes[i]) && listInsuranceMoreIds.Count > i)
                                {
                                    // get data for code
                                    var _insuranceMoreIllustration = new InsuranceMoreIllustrationModel();
                                    // Type and code fields are keyed by the rider id, but the
                                    // amount field is keyed by the rider code.
                                    var _type = Request["InsuranceType-" + listInsuranceMoreIds[i]];
                                    var _money = Request["InputMoney-" + listInsuranceMoreCodes[i]];
                                    var _code = Request["CodeInsurance-" + listInsuranceMoreIds[i]];

                                    if (illustrationId > 0)
                                    {
                                        _insuranceMoreIllustration.IllustrationId = illustrationId;
                                    }

                                    // A missing amount or type counts as 0, which the next check
                                    // rejects for most riders.
                                    _insuranceMoreIllustration.InputMoney = _money == null ? 0 : ConvertUtil.ToDecimal(_money);
                                    _insuranceMoreIllustration.Person = _type == null ? 0 : ConvertUtil.ToDecimal(_type);

                                    // Every rider except BHBT_NamVien needs a positive amount;
                                    // NamVien takes its amount from LuaChonTienBaoHiem instead.
                                    // The code is lower-cased only when the amount is not
                                    // positive. If CodeInsurance is then absent, ToLower throws
                                    // and the outer catch returns the Exception status.
                                    if ((_insuranceMoreIllustration.InputMoney <= 0) && _code.ToLower() != "BHBT_NamVien".ToLower())
                                    {
                                        return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceMoreIllustrationEmpty), JsonRequestBehavior.AllowGet);
                                    }

                                    //Tinh phi bao hiem bo tro
                                    int gender = ConvertUtil.ToInt32(_insuranceBeneficiaryModel.Gender);
                                    // Gender comes from the beneficiary, which ValidateForm
                                    // required to be non-negative. Only the two BenhHiemNgheo
                                    // calculations use it.
                                    double chiPhiNhap = ConvertUtil.ToDouble(_insuranceMoreIllustration.InputMoney);

                                    // Used only to return a Process error: status "30" with the
                                    // calculator's own message.
                                    var responseBHBT = new ResponseDataModel();

                                    switch (_code)
                                    {
                                        // The amount counts toward both tongBH and CI20. For a
                                        // beneficiary under 18, tongBH may not pass 5,000,000,000.
                                        // CI20 may never exceed the main sum insured. Example:
                                        // with main cover 1,000,000,000, this rider at 600,000,000
                                        // and the CI20 rider at 500,000,000 make CI20
                                        // 1,100,000,000, so whichever comes second is rejected.
                                        case "BHBT_BenhHiemNgheo":

                                            tongBH += chiPhiNhap;
                                            if (_age < 18 && tongBH > 5000000000)
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_BHBS, "InputMoney-BHBT_BenhHiemNgheo"), JsonRequestBehavior.AllowGet);
                                            }

                                            CI20 += chiPhiNhap;
                                            if (_illustrationModel.Insurance_Total != null && CI20 > Convert.ToDouble(_illustrationModel.Insurance_Total))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_Tong_CI20_CI2019, "InputMoney-BHBT_BenhHiemNgheo"), JsonRequestBehavior.AllowGet);
                                            }

                                            var responseBHBT0 = Process.BHBT_BenhHiemNgheo(chiPhiNhap, _age, gender);
                                            if (!responseBHBT0.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT0.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT0.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }

                                            break;
                                        // The amount is the posted choice, stored as InputMoney
                                        // and priced only from that choice and _age. This rider is
                                        // not counted in tongBH, CI20 or chiPhiNhapQuaMucBD.
                                        case "BHBT_NamVien":

                                            var luachon = ConvertUtil.ToInt32(Request["LuaChonTienBaoHiem"]);
                                            _insuranceMoreIllustration.InputMoney = ConvertUtil.ToDecimal(luachon);

                                            var responseBHBT14 = Process.BHBT_NamVien(luachon, _age);
                                            if (!responseBHBT14.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT14.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT14.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }
                                            break;
                                        // On its own, this amount may not exceed the main sum
                                        // insured, nor 4,000,000,000. Only after both checks does
                                        // it join tongBH. It then faces the same under-18 and CI20
                                        // limits as BHBT_BenhHiemNgheo.
                                        case "BHBT_BenhHiemNgheo_CI20":

                                            if (_illustrationModel.Insurance_Total != null && chiPhiNhap > Convert.ToDouble(_illustrationModel.Insurance_Total))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_BenhHiemNgheo_CI20, "InputMoney-BHBT_BenhHiemNgheo_CI20"), JsonRequestBehavior.AllowGet);
                                            }
                                            else if (chiPhiNhap > 4000000000)
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_BenhHiemNgheo_CI20_4Ty, "InputMoney-BHBT_BenhHiemNgheo_CI20"), JsonRequestBehavior.AllowGet);
                                            }
                                            else
                                            {
                                                tongBH += chiPhiNhap;
                                            }


                                            if (_age < 18 && tongBH > 5000000000)
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_BHBS, "InputMoney-BHBT_BenhHiemNgheo_CI20"), JsonRequestBehavior.AllowGet);
                                            }

                                            CI20 += chiPhiNhap;
                                            if (_illustrationModel.Insurance_Total != null && CI20 > Convert.ToDouble(_illustrationModel.Insurance_Total))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_Tong_CI20_CI2019, "InputMoney-BHBT_BenhHiemNgheo"), JsonRequestBehavior.AllowGet);
                                            }

                                            var responseBHBT1 = Process.BHBT_BenhHiemNgheo_CI20(chiPhiNhap, _age, gender);
                                            if (!responseBHBT1.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT1.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT1.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }
                                            break;

                                        // Shares chiPhiNhapQuaMucBD with BHBT_TTVV. Under 18, the
                                        // shared sum may not exceed the main sum insured; from 18,
                                        // it may reach five times that. Example: with main
                                        // 200,000,000, no additional cover and an adult, the limit
                                        // is 1,000,000,000. So 600,000,000 here plus 500,000,000
                                        // for BHBT_TTVV fails on the second rider. The amount also
                                        // counts toward tongBH.
                                        case "BHBT_TV_TTTBVV":
                                            chiPhiNhapQuaMucBD += chiPhiNhap;
                                            if (_illustrationModel.Insurance_Total != null && _age < 18 && chiPhiNhapQuaMucBD > Convert.ToDouble(_illustrationModel.Insurance_Total))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_1, "InputMoney-BHBT_TV_TTTBVV"), JsonRequestBehavior.AllowGet);
                                            }
                                            else if (_illustrationModel.Insurance_Total != null && _age >= 18 && chiPhiNhapQuaMucBD > Convert.ToDouble(_illustrationModel.Insurance_Total * _heSoTongBH))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_2, "InputMoney-BHBT_TV_TTTBVV"), JsonRequestBehavior.AllowGet);
                                            }

                                            tongBH += chiPhiNhap;
                                            if (_age < 18 && tongBH > 5000000000)
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_BHBS, "InputMoney-BHBT_TV_TTTBVV"), JsonRequestBehavior.AllowGet);
                                            }

                                            // Priced from the rider amount, the main sum insured
                                            // and the beneficiary's calendar-year age.
                                            var responseBHBT2 = Process.BHBT_TV_TTTBVV(chiPhiNhap, doubleIllustrationInsuranceTotal, _age);
                                            if (!responseBHBT2.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT2.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT2.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }
                                            break;

                                        // Same limits as BHBT_TV_TTTBVV on the same shared running
                                        // total, so the order of the riders in the list decides
                                        // which one gets the error.
                                        case "BHBT_TTVV":
                                            chiPhiNhapQuaMucBD += chiPhiNhap;
                                            if (_illustrationModel.Insurance_Total != null && _age < 18 && chiPhiNhapQuaMucBD > Convert.ToDouble(_illustrationModel.Insurance_Total))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_1, "InputMoney-BHBT_TTVV"), JsonRequestBehavior.AllowGet);
                                            }
                                            else if (_illustrationModel.Insurance_Total != null && _age >= 18 && chiPhiNhapQuaMucBD > Convert.ToDouble(_illustrationModel.Insurance_Total * _heSoTongBH))
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_2, "InputMoney-BHBT_TTVV"), JsonRequestBehavior.AllowGet);
                                            }

                                            tongBH += chiPhiNhap;
                                            if (_age < 18 && tongBH > 5000000000)
                                            {
                                                return Json(ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_BHBT_TongSoTien_BHBS, "InputMoney-BHBT_TTVV"), JsonRequestBehavior.AllowGet);
                                            }

                                            var responseBHBT3 = Process.BHBT_TTVV(chiPhiNhap, doubleIllustrationInsuranceTotal, _age);
                                            if (!responseBHBT3.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT3.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT3.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }
                                            break;

                                        // Priced with the buyer's age _ageND instead of the
                                        // beneficiary's. No running-total limit is checked for
                                        // this rider.
                                        case "BHBT_HoTroThuNhap":
                                            var responseBHBT4 = Process.BHBT_HoTroThuNhap(chiPhiNhap, doubleIllustrationInsuranceTotal, _ageND);
                                            if (!responseBHBT4.IsError)
                                            {
                                                _insuranceMoreIllustration.TotalMoney = ConvertUtil.ToDecimal(responseBHBT4.Value);
                                            }
                                            else
                                            {
                                                responseBHBT.StatusCode = "30";
                                                responseBHBT.Message = responseBHBT4.Message;
                                                return Json(responseBHBT, JsonRequestBehavior.AllowGet);
                                            }
                                            break;

                                        // An unknown code is still added to the list and saved,
                                        // with its amount and type but no TotalMoney.
                                        default:
                                            break;
                                    }

                                    // Rows are only collected here. Nothing is saved until every
                                    // rider has passed, so a rejected rider leaves no rider rows
                                    // behind.
                                    listInsuranceMoreIllustration.Add(_insuranceMoreIllustration);
                                }
                            }
                        }

                        #endregion

                        #region Save data

                        // Save order matters: the buyer id goes into the illustration, and the
                        // illustration id into the beneficiary, rider and plan rows. Each step
                        // returns at its first failure. Rows created by earlier steps remain,
                        // since this method issues no deletes.
                        if (TypeBuyInsurance == 1)
                        {
                            var responseProcessPersonBuyInsurance = ProcessPersonBuyInsurance(_personBuyInsuranceModel);
                            if (responseProcessPersonBuyInsurance.StatusCode != "00")
                            {
                                return Json(responseProcessPersonBuyInsurance, JsonRequestBehavior.AllowGet);
                            }

                            // The service's Data is read as the new buyer row id.
                            personBuyInsuranceId = ConvertUtil.ToDecimal(responseProcessPersonBuyInsurance.Data);
                            _illustrationModel.PersonBuyInsuranceId = personBuyInsuranceId;
                        }
                        else if (TypeBuyInsurance == 2)
                        {
                            var responseProcessOrganizationBuyInsurance = ProcessOrganizationBuyInsurance(_organizationBuyInsuranceModel);
                            if (responseProcessOrganizationBuyInsurance.StatusCode != "00")
                            {
                                return Json(responseProcessOrganizationBuyInsurance, JsonRequestBehavior.AllowGet);
                            }

                            organizationBuyInsuranceId = ConvertUtil.ToDecimal(responseProcessOrganizationBuyInsurance.Data);
                            _illustrationModel.OrganizationBuyInsuranceId = organizationBuyInsuranceId;
                        }

                        // Stores the calendar-year age that was used for pricing.
                        _illustrationModel.Insurance_Age = _age;
                        var responseProcessIllustration = ProcessIllustration(_illustrationModel);
                        if (responseProcessIllustration.StatusCode != "00")
                        {
                            return Json(responseProcessIllustration, JsonRequestBehavior.AllowGet);
                        }

                        // Illustration id returned by the service. Child rows receive it only when
                        // it is positive.
                        illustrationId = ConvertUtil.ToDecimal(responseProcessIllustration.Data);
                        if (illustrationId > 0)
                        {
                            _insuranceBeneficiaryModel.IllustrationId = illustrationId;
                        }

                        var responseProcessInsuranceBeneficiary = ProcessInsuranceBeneficiary(_insuranceBeneficiaryModel);
                        if (responseProcessInsuranceBeneficiary.StatusCode != "00")
                        {
                            return Json(responseProcessInsuranceBeneficiary, JsonRequestBehavior.AllowGet);
                        }

                        // Rider rows are saved one at a time. A failure stops the loop after the
                        // earlier riders have already been saved.
                        foreach (var insuranceMoreIllustration in listInsuranceMoreIllustration)
                        {
                            if (illustrationId > 0)
                            {
                                insuranceMoreIllustration.IllustrationId = illustrationId;
                            }
                            var responseProcessInsuranceMoreIllustration = ProcessInsuranceMoreIllustration(insuranceMoreIllustration);
                            if (responseProcessInsuranceMoreIllustration.StatusCode != "00")
                            {
                                return Json(responseProcessInsuranceMoreIllustration, JsonRequestBehavior.AllowGet);
                            }
                        }


                        // One PlanMoneyModel is reused for every year. Each save serializes its
                        // current values before the next pass overwrites TotalMoney and
                        // ContractYear.
                        var planMoney = new PlanMoneyModel();
                        if (illustrationId > 0)
                        {
                            planMoney.IllustrationId = illustrationId;
                        }

                        // Contract years and amounts come as parallel lists, and pairs with an
                        // empty side are skipped. If amounts has fewer entries than years, the
                        // indexing throws and the outer catch returns the Exception status.
                        var _ContractYears = Request["ContractYear"];
                        var _TotalMoneys = Request["TotalMoney"];

                        if (_ContractYears != null && _TotalMoneys != null)
                        {
                            var listContractYear = Utility.ConvertStringToList(_ContractYears);
                            var listTotalMoney = Utility.ConvertStringToList(_TotalMoneys);

                            for (int i = 0; i < listContractYear.Count(); i++)
                            {
                                if (!string.IsNullOrEmpty(listContractYear[i]) && !string.IsNullOrEmpty(listTotalMoney[i]))
                                {
                                    // Dots and commas are stripped before converting, so
                                    // "1.250.000" and "1,250,000" both become 1250000, and any
                                    // decimal part loses its separator.
                                    planMoney.TotalMoney = ConvertUtil.ToDecimal(listTotalMoney[i].Replace(".", "").Replace(",", ""));
                                    planMoney.ContractYear = listContractYear[i];
                                    var responseProcessPlanMoney = ProcessPlanMoney(planMoney);
                                    if (responseProcessPlanMoney.StatusCode != "00")
                                    {
                                        return Json(responseProcessPlanMoney, JsonRequestBehavior.AllowGet);
                                    }
                                }
                            }
                        }

                        break;
                    #endregion
                    // Update, Search, OtherAction and UnAction do nothing here and still reach the
                    // Success response.
                    case StaticEnum.ActionType.Update:
                        break;
                    case StaticEnum.ActionType.Search:
                        break;
                    case StaticEnum.ActionType.OtherAction:
                        break;
                    case StaticEnum.ActionType.UnAction:
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e)
            {
                // Any exception above, including one from a converter or a missing list entry,
                // returns the generic Exception status with no detail.
                return Json(ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.Exception), JsonRequestBehavior.AllowGet);
            }
            // Reached after every Create save succeeds, or straight away for the other action
            // types.
            return Json(ResponseCreator.CreateResponse(StaticEnum.ResponseStatus.Success), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Checks fields in a fixed order and returns only the first failure, as UnValidate with a
        /// message constant and the form field name for the client to mark. Beneficiary fields come
        /// first, then the buyer block for type 1 or 2, then the illustration. Age-dependent rules
        /// read the fields Actions sets. Success is returned only when every check passes; an
        /// exception gives the Exception status.
        /// </summary>
        public ResponseDataModel ValidateForm(int typeBuyInsurance, PersonBuyInsuranceModel personBuyInsurance, OrganizationBuyInsuranceModel organizationBuyInsurance, IllustrationModel illustration, InsuranceBeneficiaryModel insuranceBeneficiary)
        {
            #region Khai bao
            // Limits used below: minimum base fee, minimum payment duration, and minimum extra fee
            // when one is given.
            var BMH_Insurance_Fee_Min = 6000000;
            var BMH_Insurance_DurationPaid_Min = 4;
            var BMH_Insurance_FeeBaseMore = 100000;

            #endregion
            var res = new ResponseDataModel();
            try
            {
                // The beneficiary name is tested with IsNullOrEmpty only, so a whitespace-only
                // name passes, unlike most text fields below.
                if (string.IsNullOrEmpty(insuranceBeneficiary.FullName))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryFullnameEmpty, "BeneficiaryFullName");
                    goto returnData;
                }

                // The -1 that Actions uses for an absent gender fails here.
                if (insuranceBeneficiary.Gender == null || insuranceBeneficiary.Gender < 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryGenderEmpty, "BeneficiaryGender");
                    goto returnData;
                }

                if (insuranceBeneficiary.BirthDay == null)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryBirthEmpty, "BeneficiaryBirth");
                    goto returnData;
                }

                if (string.IsNullOrEmpty(insuranceBeneficiary.Identity_Num))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryIdentityNumEmpty, "BeneficiaryIdentityNum");
                    goto returnData;
                }

                if (insuranceBeneficiary.Identity_Date == null)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryIdentityDateNumEmpty, "BeneficiaryIdentityDate");
                    goto returnData;
                }
                // From a days-based age of 18, identity place is required; younger beneficiaries
                // may leave it empty.
                if (beneficiaryAge >= 18 && string.IsNullOrEmpty(insuranceBeneficiary.Identity_Place))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryIdentityPlaceNumEmpty, "BeneficiaryIdentityPlace");
                    goto returnData;
                }

                // The empty-or-whitespace pair behaves the same as IsNullOrWhiteSpace alone, since
                // whitespace testing also covers null and empty.
                if (string.IsNullOrEmpty(insuranceBeneficiary.CareerDetail) || string.IsNullOrWhiteSpace(insuranceBeneficiary.CareerDetail))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryCareerDetailNumEmpty, "BeneficiaryCareerDetail");
                    goto returnData;
                }
                if (beneficiaryAge >= 18 && string.IsNullOrEmpty(insuranceBeneficiary.WorkPlace))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryWorkPlaceNumEmpty, "BeneficiaryWorkPlace");
                    goto returnData;
                }

                if (string.IsNullOrEmpty(insuranceBeneficiary.IncomeAverage) || string.IsNullOrWhiteSpace(insuranceBeneficiary.IncomeAverage))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryIncomeAverageNumEmpty, "BeneficiaryIncomeAverage");
                    goto returnData;
                }
                if (string.IsNullOrEmpty(insuranceBeneficiary.Andress_Permanent) || string.IsNullOrWhiteSpace(insuranceBeneficiary.Andress_Permanent))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryAndressPermanentNumEmpty, "BeneficiaryAndressPermanent");
                    goto returnData;
                }
                // && binds tighter than ||, so this reads as (adult and empty) or (adult and
                // whitespace): a phone is required only from 18.
                if (beneficiaryAge >= 18 && string.IsNullOrEmpty(insuranceBeneficiary.Phone1) || beneficiaryAge >= 18 && string.IsNullOrWhiteSpace(insuranceBeneficiary.Phone1))
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BeneficiaryPhoneEmpty, "BeneficiaryPhone1");
                    goto returnData;
                }

                // Buyer checks run only for types 1 and 2. Any other type goes straight to the
                // illustration checks with no buyer data tested.
                if (typeBuyInsurance == 1)
                {
                    if (string.IsNullOrEmpty(personBuyInsurance.FullName) || string.IsNullOrWhiteSpace(personBuyInsurance.FullName))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyFullNameEmpty, "BuyFullname");
                        goto returnData;
                    }
                    if (personBuyInsurance.Gender == null || personBuyInsurance.Gender < 0)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyGenderEmpty, "BuyGender");
                        goto returnData;
                    }

                    if (personBuyInsurance.BirthDay == null)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyBirthDayEmpty, "BuyBirthDay");
                        goto returnData;
                    }

                    if (string.IsNullOrEmpty(personBuyInsurance.IdentityNum) || string.IsNullOrWhiteSpace(personBuyInsurance.IdentityNum))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyIdentityNumEmpty, "BuyIdentityNum");
                        goto returnData;
                    }
                    if (personBuyInsurance.IdentityDate == null)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyIdentityDateEmpty, "BuyIdentityDate");
                        goto returnData;
                    }
                    // Identity place, and below it work place and phone, are required only when
                    // buyAge is 18 or more. Name, gender, birthday, identity number and date,
                    // career, income and both addresses are required at any age.
                    if (buyAge >= 18 && string.IsNullOrEmpty(personBuyInsurance.IdentityPlace) || buyAge >= 18 && string.IsNullOrWhiteSpace(personBuyInsurance.IdentityPlace))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyIdentityPlaceEmpty, "BuyIdentityPlace");
                        goto returnData;
                    }

                    if (string.IsNullOrEmpty(personBuyInsurance.CareerDetail) || string.IsNullOrWhiteSpace(personBuyInsurance.CareerDetail))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyCareerDetailEmpty, "BuyCareerDetail");
                        goto returnData;
                    }
                    if (buyAge >= 18 && string.IsNullOrEmpty(personBuyInsurance.WorkPlace) || buyAge >= 18 && string.IsNullOrWhiteSpace(personBuyInsurance.WorkPlace))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyWorkPlaceEmpty, "BuyWorkPlace");
                        goto returnData;
                    }

                    if (string.IsNullOrEmpty(personBuyInsurance.IncomeAverage) || string.IsNullOrWhiteSpace(personBuyInsurance.IncomeAverage))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyIncomeAverageEmpty, "BuyIncomeAverage");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(personBuyInsurance.Andress_Permanent) || string.IsNullOrWhiteSpace(personBuyInsurance.Andress_Permanent))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyAndressPermanentEmpty, "BuyAndressPermanent");
                        goto returnData;
                    }
                    // Andress_Foreign holds the posted contact address, so the error names the
                    // BuyAndressContact field.
                    if (string.IsNullOrEmpty(personBuyInsurance.Andress_Foreign) || string.IsNullOrWhiteSpace(personBuyInsurance.Andress_Foreign))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyAndressForeignEmpty, "BuyAndressContact");
                        goto returnData;
                    }
                    if (buyAge >= 18 && string.IsNullOrEmpty(personBuyInsurance.Phone1) || buyAge >= 18 && string.IsNullOrWhiteSpace(personBuyInsurance.Phone1))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BuyPhoneEmpty, "BuyPhone1");
                        goto returnData;
                    }
                }
                else if (typeBuyInsurance == 2)
                {
                    if (string.IsNullOrEmpty(organizationBuyInsurance.OrgannizationName) || string.IsNullOrWhiteSpace(organizationBuyInsurance.OrgannizationName))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationNameEmpty, "OrgannizationName");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.BusinessNum) || string.IsNullOrWhiteSpace(organizationBuyInsurance.BusinessNum))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BusinessNumEmpty, "BusinessNum");
                        goto returnData;
                    }
                    if (organizationBuyInsurance.DateOfLicense == null)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.DateOfLicenseEmpty, "DateOfLicense");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.TaxCode) || string.IsNullOrWhiteSpace(organizationBuyInsurance.TaxCode))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.TaxCodeEmpty, "TaxCode");
                        goto returnData;
                    }
                    // The -1 that Actions assigns when the flag was neither 0 nor 1 is rejected
                    // here under the TaxUs field.
                    if (organizationBuyInsurance.TaxUs != null && organizationBuyInsurance.TaxUs < 0)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.TaxCodeEmpty, "TaxUs");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.AndressContact) || string.IsNullOrWhiteSpace(organizationBuyInsurance.AndressContact))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.AndressContactEmpty, "AndressContact");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.OrgannizationPhone1) || string.IsNullOrWhiteSpace(organizationBuyInsurance.OrgannizationPhone1))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationPhone1Empty, "OrgannizationPhone1");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.FullName) || string.IsNullOrWhiteSpace(organizationBuyInsurance.FullName))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationFullNameEmpty, "OrgannizationFullName");
                        goto returnData;
                    }
                    if (organizationBuyInsurance.BirthDay == null)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationBirthDayEmpty, "OrgannizationBirthDay");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.IdentityNum) || string.IsNullOrWhiteSpace(organizationBuyInsurance.IdentityNum))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationIdentityNumEmpty, "OrgannizationIdentityNum");
                        goto returnData;
                    }
                    if (organizationBuyInsurance.Birth_Date == null)
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationBirthDateEmpty, "OrgannizationBirthDate");
                        goto returnData;
                    }
                    // The organization's person needs a birth place, and further down a phone,
                    // only when personOrganigationAge is 18 or more.
                    if (personOrganigationAge >= 18 && string.IsNullOrEmpty(organizationBuyInsurance.Birth_Place) || personOrganigationAge >= 18 && string.IsNullOrWhiteSpace(organizationBuyInsurance.Birth_Place))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationBirthPlaceEmpty, "OrgannizationBirthPlace");
                        goto returnData;
                    }
                    if (string.IsNullOrEmpty(organizationBuyInsurance.Andress_Permanent) || string.IsNullOrWhiteSpace(organizationBuyInsurance.Andress_Permanent))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationAndressPermanentEmpty, "OrgannizationAndressPermanent");
                        goto returnData;
                    }
                    if (personOrganigationAge >= 18 && string.IsNullOrEmpty(organizationBuyInsurance.Phone) || personOrganigationAge >= 18 && string.IsNullOrWhiteSpace(organizationBuyInsurance.Phone))
                    {
                        res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.OrgannizationPhoneEmpty, "OrgannizationPhone");
                        goto returnData;
                    }
                }

                // Interest and age-expire must be positive ids. When not posted, Actions defaults
                // them to 0, which fails here.
                if (illustration.InterestID <= 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInterestIdEmpty, "BMH_InterestId");
                    goto returnData;
                }

                if (illustration.AgeExpireID <= 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_AgeExpireID_Empty, "BMH_AgeExpireID");
                    goto returnData;
                }

                // A missing total becomes -1 in Actions and fails; an explicit 0 passes this
                // check.
                if (illustration.Insurance_Total < 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceTotalEmpty, "BMH_Insurance_Total");
                    goto returnData;
                }

                // In the first call from Actions this compares the posted fee, in the second the
                // recomputed one. The comparison is strict, so a fee exactly at the limit passes.
                if (illustration.Insurance_Feebase < BMH_Insurance_Fee_Min) //Phi BH co ban phai > 6 trieu
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMH_InsuranceFeebase_Min, "BMH_Insurance_FeeBase");
                    goto returnData;
                }

                // Two messages for the duration: 0 or less is reported as empty, 1 to 3 as below
                // the minimum of 4.
                if (illustration.Insurance_DurationPaid <= 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceDurationPaidEmpty, "BMH_Insurance_DurationPaid");
                    goto returnData;
                }

                if (illustration.Insurance_DurationPaid < BMH_Insurance_DurationPaid_Min)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceDurationPaidMin, "BMH_Insurance_DurationPaid");
                    goto returnData;
                }

                // An extra fee is optional. Once it is positive, it needs a positive fee time and
                // must be at least 100,000.
                if (illustration.Insurance_FeebaseMore > 0 && illustration.Insurance_Feetime <= 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceFeeTimeEmpty, "BMH_Insurance_FeeTime");
                    goto returnData;
                }

                if (illustration.Insurance_FeebaseMore > 0 && illustration.Insurance_FeebaseMore < BMH_Insurance_FeeBaseMore)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceFeeBaseMoreMin, "BMH_Insurance_FeeBaseMore");
                    goto returnData;
                }

                // The -1 default for a missing recurring field fails here; 0 passes.
                if (illustration.Insurance_Feerecuring < 0)
                {
                    res = ResponseCreator.CreateResponseValidate(StaticEnum.ResponseStatus.UnValidate, ValidateConst.BMHInsuranceFeeRecuringEmpty, "BMH_Insurance_FeeRecuring");
                    goto returnData;
                }

                res = ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success);

            }
            catch (Exception e)
            {
                res = ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Exception);
            }
            // Every failure jumps here with res already set, skipping the Success assignment at
            // the end of the try block.
            returnData:
            return res;
        }
        /// <summary>
        /// Sets both timestamps to now, serializes the model to JSON and passes it to the service's
        /// Create. On status "00", the service Data is wrapped in a Success response; Actions reads
        /// it as the new row's id. Any other status, a null response or an exception gives Failed,
        /// and the service's message is dropped.
        /// </summary>
        public ResponseDataModel ProcessPersonBuyInsurance(PersonBuyInsuranceModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = PersonBuyInsuranceServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }

        /// <summary>
        /// Same pattern as ProcessPersonBuyInsurance for organization buyers. Actions stores the
        /// returned Data as OrganizationBuyInsuranceId.
        /// </summary>
        public ResponseDataModel ProcessOrganizationBuyInsurance(OrganizationBuyInsuranceModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = OrganizationBuyInsuranceServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }

        /// <summary>
        /// Same pattern for the illustration row. The id returned in Data is what Actions attaches
        /// to the beneficiary, rider and plan-money rows.
        /// </summary>
        public ResponseDataModel ProcessIllustration(IllustrationModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = IllustrationServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }

        /// <summary>
        /// Same pattern for the beneficiary row, which Actions saves only after the illustration id
        /// is known.
        /// </summary>
        public ResponseDataModel ProcessInsuranceBeneficiary(InsuranceBeneficiaryModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = InsuranceBeneficiaryServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }

        /// <summary>
        /// Same pattern for one rider row. Actions calls it once per rider and stops at the first
        /// failure.
        /// </summary>
        public ResponseDataModel ProcessInsuranceMoreIllustration(InsuranceMoreIllustrationModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = InsuranceMoreIllustrationServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }

        /// <summary>
        /// Same pattern for one plan-money row. Because Actions reuses one model, the timestamps
        /// are reset on each call.
        /// </summary>
        public ResponseDataModel ProcessPlanMoney(PlanMoneyModel model)
        {
            var res = new ResponseDataModel();
            try
            {
                model.CreatedDate = DateTime.Now;
                model.ModifiedDate = DateTime.Now;
                string result = JsonConvert.SerializeObject(model);
                res = PlanMoneyServices.Create(result);
                if (res != null && res.StatusCode == "00")
                {
                    return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Success, res.Data);
                }
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
            catch
            {
                return ResponseCreator.CreateResponseData(StaticEnum.ResponseStatus.Failed);
            }
        }


        /// <summary>
        /// Client-side calculator for the base fee. It converts the strings and makes the same
        /// Process call Actions uses, returning the fee as a bare number, or 0 if conversion or
        /// calculation throws.
        /// </summary>
        public JsonResult PhiBaoHiemCoBan(string soTienBaoHiem, string ageNDBH)
        {
            double phi = 0;

            try
            {
                double _soTienBaoHiem = ConvertUtil.ToDouble(soTienBaoHiem);
                int _AgeNDBH = ConvertUtil.ToInt32(ageNDBH);

                phi = Process.PhiBaoHiemCoBan(_soTienBaoHiem, _AgeNDBH);

                return Json(phi, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {

            }
            return Json(phi, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Exposes the BHBT_BenhHiemNgheo price with the same age and gender arguments Actions
        /// passes. It returns Process's result as JSON, or an error result with IsError set and a
        /// fixed message on exception. None of the running-total limits from Actions are applied
        /// here.
        /// </summary>
        public JsonResult BHBT_BenhHiemNgheo(string soTienNhap, string ageNDBH, int genderNDBH)
        {
            try
            {
                double _soTienNhap = ConvertUtil.ToDouble(soTienNhap);
                int _AgeNDBH = ConvertUtil.ToInt32(ageNDBH);

                var response = Process.BHBT_BenhHiemNgheo(_soTienNhap, _AgeNDBH, genderNDBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Takes the choice and age as ints bound by MVC, matching the arguments Actions passes for
        /// BHBT_NamVien, with the same error result on exception.
        /// </summary>
        public JsonResult BHBT_NamVien(int luachon, int ageNDBH)
        {
            try
            {
                var response = Process.BHBT_NamVien(luachon, ageNDBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Only the amount is converted from text; age and gender come in as ints. The per-rider
        /// and combined limits from Actions are not checked.
        /// </summary>
        public JsonResult BHBT_BenhHiemNgheo_CI20(string soTienNhap, int ageNDBH, int genderNDBH)
        {
            try
            {
                double _soTienNhap = ConvertUtil.ToDouble(soTienNhap);


                var response = Process.BHBT_BenhHiemNgheo_CI20(_soTienNhap, ageNDBH, genderNDBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {

                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Converts the amount and main sum insured from text, then prices exactly as Actions does
        /// for BHBT_TV_TTTBVV, without the shared chiPhiNhapQuaMucBD limit.
        /// </summary>
        public JsonResult BHBT_TV_TTTBVV(string soTienNhap, string soTienBaoHiem, int ageNDBH)
        {
            try
            {
                double _soTienNhap = ConvertUtil.ToDouble(soTienNhap);
                double _soTienBaoHiem = ConvertUtil.ToDouble(soTienBaoHiem);

                var response = Process.BHBT_TV_TTTBVV(_soTienNhap, _soTienBaoHiem, ageNDBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }

        }

        /// <summary>
        /// Same as BHBT_TV_TTTBVV, but for BHBT_TTVV, again without the shared running-total limit.
        /// </summary>
        public JsonResult BHBT_TTVV(string soTienNhap, string soTienBaoHiem, int ageNDBH)
        {
            try
            {
                double _soTienNhap = ConvertUtil.ToDouble(soTienNhap);
                double _soTienBaoHiem = ConvertUtil.ToDouble(soTienBaoHiem);

                var response = Process.BHBT_TTVV(_soTienNhap, _soTienBaoHiem, ageNDBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// The age argument corresponds to _ageND in Actions, the buyer's age, not the
        /// beneficiary's.
        /// </summary>
        public JsonResult BHBT_HoTroThuNhap(string soTienNhap, string soTienBaoHiem, int ageBMBH)
        {
            try
            {
                double _soTienNhap = ConvertUtil.ToDouble(soTienNhap);
                double _soTienBaoHiem = ConvertUtil.ToDouble(soTienBaoHiem);

                var response = Process.BHBT_HoTroThuNhap(_soTienNhap, _soTienBaoHiem, ageBMBH);

                return Json(response, JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                var response = new BaoHiemBoTro_Result()
                {
                    IsError = true,
                    Message = "Có lỗi xảy ra khi tính phí !"
                };
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Renders the default view with no model and without the login check that Index performs.
        /// </summary>
        public ActionResult StepsForm()
        {
            return View();
        }

        /// <summary>
        /// Sends the same PDF to email_TVV and then to email_BMBH, each only when that address is
        /// given. With neither address, the default EmailMessage is returned unchanged.
        /// </summary>
        public JsonResult SendEmail(string email_TVV, string email_BMBH)
        {
            var model = new EmailMessage();
            try
            {
               
                // The attachment path is resolved against the application root, and every request
                // sends the same file.
                string path = Server.MapPath("~/Content/assets/pdf/BMH.pdf");

                // True for any non-empty string, including whitespace-only ones, because the first
                // test alone decides the result.
                if (!string.IsNullOrEmpty(email_TVV) || !string.IsNullOrWhiteSpace(email_TVV))
                {
                    model = EmailProcess.SendEmailNotification(string.Empty, email_TVV, path);
                }

                if (!string.IsNullOrEmpty(email_BMBH) || !string.IsNullOrWhiteSpace(email_BMBH))
                {
                    var modelBMBH = EmailProcess.SendEmailNotification(string.Empty, email_BMBH, path);
                    // The first error wins: if the email_TVV send failed, its result is kept;
                    // otherwise the email_BMBH result replaces it.
                    model = model.IsError ? model : modelBMBH;
                }
            }
            catch (Exception e)
            {
                // On an exception, the model built so far is marked as failed with a fixed
                // message, replacing any earlier result.
                model.IsError = true;
                model.Message = "Có lỗi xảy ra khi gửi mail !";
            }

            return Json(model, JsonRequestBehavior.AllowGet);
        }

    }
}
