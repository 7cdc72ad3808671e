/*
 * Drives IllustrationController against the shared stub servers: the form's lookup lists, person
 * and organisation submissions, validation refusals, the premium endpoints and mailing the
 * illustration. Submission builds one valid form, which each test edits before Post sends it to
 * Actions as a signed-in agent and reads back a ResponseDataModel. Stored records are then read
 * through the services' GetAll calls, so the tests check what the API kept, not only what the
 * controller answered. Tests in the "Stubs" collection don't run in parallel and share one
 * StubServers, so each test uses its own buyer name to find its records.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Mvc;
using EApp.Model;
using EApp.Services;
using EApp.Utils;
using EApp.Web.Common.Calculator;
using EApp.Web.Common.Email;
using EApp.Web.Controllers;
using Newtonsoft.Json;
using Xunit;

namespace EApp.Tests
{
    [Collection("Stubs")]
    public class IllustrationTests
    {
        private readonly StubServers _servers;

        /// <summary>
        /// xUnit passes the collection's shared StubServers, which is kept only to read the mails
        /// it caught.
        /// </summary>
        public IllustrationTests(StubServers servers)
        {
            _servers = servers;
        }

        [Fact]
        public void TheFormListsTheSeededLookups()
        {
            var result = Assert.IsType<ViewResult>(new FakeHttp().SignedIn().Attach(new IllustrationController()).Index());
            var model = Assert.IsType<FormBMHIllustrationModel>(result.Model);

            Assert.Equal(6, model.InsuranceMoreModels.Count);
            Assert.Contains(model.InsuranceMoreModels, o => o.Code == "BHBT_NamVien");
            Assert.Contains(model.AdditionalInsuranceMoneyModels, o => o.Multiplier == 2);
            Assert.NotEmpty(model.PersonRelationshipModels);
            Assert.NotEmpty(model.InterestModels);
        }

        [Fact]
        public void APersonBuyerSubmissionStoresEveryRecord()
        {
            var form = Submission("Trần Văn Minh");
            // TypeBuyInsurance 1 selects the person buyer, whose details come from the Buy* fields
            // of the base form.
            form["TypeBuyInsurance"] = "1";

            Assert.Equal("00", Post(form).StatusCode);

            // Single fails on zero or several matches, so the buyer name has to be unique in the
            // stub data.
            var buyer = All<PersonBuyInsuranceModel>(PersonBuyInsuranceServices.GetAll()).Single(o => o.FullName == "Trần Văn Minh");
            var illustration = All<IllustrationModel>(IllustrationServices.GetAll()).Single(o => o.PersonBuyInsuranceId == buyer.Id);
            AssertIllustrationStored(illustration);
        }

        [Fact]
        public void AnOrganisationBuyerSubmissionStoresEveryRecord()
        {
            var form = Submission("Công ty An Khang");
            // TypeBuyInsurance 2 selects the organisation buyer. The Organnization* fields,
            // spelled as the form names them, carry its details and its representative's details.
            form["TypeBuyInsurance"] = "2";
            form["OrgannizationName"] = "Công ty An Khang";
            form["BusinessNum"] = "0101234567";
            form["DateOfLicense"] = "01/02/2015";
            form["TaxCode"] = "0101234567";
            form["AndressContact"] = "12 Láng Hạ, Hà Nội";
            form["OrgannizationPhone1"] = "0243111222";
            form["OrgannizationEmail"] = "lienhe@ankhang.vn";
            form["PersonRelationshipId"] = "5";
            form["OrgannizationFullName"] = "Vũ Thị Lan";
            form["OrgannizationBirthDay"] = "15/06/1980";
            form["OrgannizationIdentityNum"] = "001180000123";
            form["OrgannizationBirthDate"] = "20/01/2020";
            form["OrgannizationBirthPlace"] = "Hà Nội";
            form["OrgannizationAndressPermanent"] = "5 Kim Mã, Hà Nội";
            form["OrgannizationPhone"] = "0912000111";

            Assert.Equal("00", Post(form).StatusCode);

            var buyer = All<OrganizationBuyInsuranceModel>(OrganizationBuyInsuranceServices.GetAll()).Single(o => o.OrgannizationName == "Công ty An Khang");
            // The organisation record must carry relation 5 from this form, not the 4 that the
            // base form posts as BuyPersonRelationshipId.
            Assert.Equal(5, buyer.PersonRelationshipId);
            var illustration = All<IllustrationModel>(IllustrationServices.GetAll()).Single(o => o.OrganizationBuyInsuranceId == buyer.Id);
            AssertIllustrationStored(illustration);
        }

        [Fact]
        public void AnEmptyInsuredNameIsRefusedAndNothingIsStored()
        {
            var form = Submission("Hoàng Văn Nam");
            form["TypeBuyInsurance"] = "1";
            // Only the insured person's name is emptied. The response must give the error text in
            // Message and the field to flag in Data.
            form["BeneficiaryFullName"] = "";

            var response = Post(form);

            Assert.Equal(ValidateConst.BeneficiaryFullnameEmpty, response.Message);
            Assert.Equal("BeneficiaryFullName", response.Data);
            // No buyer row may exist under this name, which shows that validation stops the
            // submission before the buyer is stored.
            Assert.DoesNotContain(All<PersonBuyInsuranceModel>(PersonBuyInsuranceServices.GetAll()), o => o.FullName == "Hoàng Văn Nam");
        }

        [Fact]
        public void ABaseFeeBelowTheMinimumIsRefusedWhateverFeeIsPosted()
        {
            var form = Submission("Lý Văn Đức");
            form["TypeBuyInsurance"] = "1";
            // Only the sum insured changes, to 300 million; the posted base fee stays at
            // 7,000,000, and the refusal still names BMH_Insurance_FeeBase.
            form["BMH_Insurance_Total"] = "300000000";

            var response = Post(form);

            Assert.Equal(ValidateConst.BMH_InsuranceFeebase_Min, response.Message);
            Assert.Equal("BMH_Insurance_FeeBase", response.Data);
        }

        [Fact]
        public void ACI20AmountAboveTheSumInsuredIsRefused()
        {
            var form = Submission("Đinh Văn Phúc");
            form["TypeBuyInsurance"] = "1";
            // Assigning through the indexer replaces the base form's three riders with the CI20
            // rider alone. That rider asks 600 million against a 500 million sum insured.
            form["InsuranceMoreIds"] = "3";
            form["InsuranceMoreCodes"] = "BHBT_BenhHiemNgheo_CI20";
            form["InputMoney-BHBT_BenhHiemNgheo_CI20"] = "600000000";

            var response = Post(form);

            Assert.Equal(ValidateConst.BMH_BHBT_BenhHiemNgheo_CI20, response.Message);
            Assert.Equal("InputMoney-BHBT_BenhHiemNgheo_CI20", response.Data);
        }

        [Fact]
        public void ThePremiumEndpointsAnswerComputedPremiums()
        {
            // No sign-in is set up here because the endpoints are called as plain methods. Amounts
            // go in as strings and, in some endpoints, age or plan as int, and the answers must
            // equal the Process figures in CalculatorTests.
            var controller = new FakeHttp().Attach(new IllustrationController());

            // PhiBaoHiemCoBan answers a bare double, while the rider endpoints wrap a
            // BaoHiemBoTro_Result that Premium unpacks.
            Assert.Equal(7000000.0, controller.PhiBaoHiemCoBan("500000000", "30").Data);
            Assert.Equal(180000, Premium(controller.BHBT_BenhHiemNgheo("100000000", "30", Process.Nam)));
            Assert.Equal(800000, Premium(controller.BHBT_NamVien(1, 30)));
            Assert.Equal(130000, Premium(controller.BHBT_BenhHiemNgheo_CI20("100000000", 30, Process.Nam)));
            Assert.Equal(150000, Premium(controller.BHBT_TV_TTTBVV("100000000", "500000000", 30)));
            Assert.Equal(90000, Premium(controller.BHBT_TTVV("100000000", "500000000", 30)));
            // At 30 the income rider costs 300,000, against 550,000 at 46 in CalculatorTests.
            Assert.Equal(300000, Premium(controller.BHBT_HoTroThuNhap("100000000", "500000000", 30)));
        }

        [Fact]
        public void SendEmailMailsTheIllustrationToTheSmtpReceiver()
        {
            // The mail settings are the site's Web.config's: a domain of its own reads them as the
            // site does, which this one no longer can once System.Web has started in it.
            var domain = AppDomain.CreateDomain("mail", null, new AppDomainSetup
            {
                ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(StubServers.RepoRoot, "002_EAppWeb", "src", "Web.config")
            });
            // The domain is unloaded even when the send or the assertion throws, so later tests
            // don't inherit it.
            try
            {
                domain.DoCallBack(SendEmail);
                // Only a string crosses the domain boundary: the result is passed back as JSON and
                // rebuilt here as EmailMessage.
                var message = JsonConvert.DeserializeObject<EmailMessage>((string)domain.GetData("message"));
                Assert.False(message.IsError, message.Message);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            // The mail may reach the SMTP stub after SendEmail returns, so this waits up to 50 ×
            // 100 ms = 5 s for the attachment name before asserting.
            for (var i = 0; i < 50 && !_servers.Mails.Contains("BMH.pdf"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains("tvv@eapp.local", _servers.Mails);
            Assert.Contains("BMH.pdf", _servers.Mails);
        }

        private static void SendEmail()
        {
            // The method is static and parameterless because DoCallBack takes a
            // CrossAppDomainDelegate. It runs inside the mail domain and leaves its answer in that
            // domain's data under "message".
            var result = new FakeHttp().Attach(new IllustrationController()).SendEmail("tvv@eapp.local", null);
            AppDomain.CurrentDomain.SetData("message", JsonConvert.SerializeObject(result.Data));
        }

        /// <summary>
        /// The insured person, aged 30, with three riders: the critical illness (a man, 100
        /// million), the hospital plan 1 and the accident rider (100 million); 500 million sum
        /// insured; two plan-money rows.
        /// </summary>
        private static NameValueCollection Submission(string buyerName)
        {
            // Keys follow the form's field names, spelling included, and TypeBuyInsurance is left
            // for each test to add. The insured's birth date is 1 January of this year minus 30,
            // so the age stays 30 whenever the test runs. InsuranceMoreIds and InsuranceMoreCodes
            // list the chosen riders in the same order.
            return new NameValueCollection
            {
                { "do", "create" },
                { "BuyFullname", buyerName }, { "BuyGender", "0" }, { "BuyBirthDay", "10/03/1985" },
                { "BuyIdentityTypeId", "1" }, { "BuyIdentityNum", "001185000456" }, { "BuyIdentityDate", "01/01/2021" },
                { "BuyIdentityPlace", "Hà Nội" }, { "BuyCountryId", "1" }, { "BuyPersonRelationshipId", "4" },
                { "BuyCareerDetail", "Kế toán" }, { "BuyWorkPlace", "Hà Nội" }, { "BuyIncomeAverage", "20000000" },
                { "BuyAndressPermanent", "1 Tràng Tiền, Hà Nội" }, { "BuyAndressContact", "1 Tràng Tiền, Hà Nội" },
                { "BuyTaxUs", "0" }, { "BuyPhone1", "0912345678" },
                { "BeneficiaryFullName", "Trần Minh Khôi" }, { "BeneficiaryPersonRelationshipId", "3" },
                { "BeneficiaryGender", "1" }, { "BeneficiaryBirth", "01/01/" + (DateTime.Now.Year - 30) },
                { "BeneficiaryIdentityTypeId", "1" }, { "BeneficiaryIdentityNum", "001096000789" },
                { "BeneficiaryIdentityDate", "01/01/2022" }, { "BeneficiaryIdentityPlace", "Hà Nội" },
                { "BeneficiaryCountryId", "1" }, { "BeneficiaryMarialStatusId", "1" }, { "BeneficiaryCareerGroupId", "1" },
                { "BeneficiaryCareerDetail", "Kỹ sư" }, { "BeneficiaryWorkPlace", "Hà Nội" },
                { "BeneficiaryIncomeAverage", "25000000" }, { "BeneficiaryAndressPermanent", "1 Tràng Tiền, Hà Nội" },
                { "BeneficiaryPhone1", "0987654321" },
                { "BMH_InsuranceId", "1" }, { "BMH_InterestId", "1" }, { "BMH_AgeExpireID", "2" },
                { "BMH_Insurance_Total", "500000000" }, { "BMH_Insurance_FeeBase", "7000000" },
                { "BMH_Insurance_DurationPaid", "10" }, { "BMH_Insurance_FeeRecuring", "1" }, { "AdditionalInsuranceMone", "2" },
                { "InsuranceMoreIds", "1,2,4" }, { "InsuranceMoreCodes", "BHBT_BenhHiemNgheo,BHBT_NamVien,BHBT_TV_TTTBVV" },
                { "CodeInsurance-1", "BHBT_BenhHiemNgheo" }, { "CodeInsurance-2", "BHBT_NamVien" },
                { "CodeInsurance-3", "BHBT_BenhHiemNgheo_CI20" }, { "CodeInsurance-4", "BHBT_TV_TTTBVV" },
                { "InsuranceType-1", "1" }, { "InsuranceType-2", "1" }, { "InsuranceType-3", "1" }, { "InsuranceType-4", "1" },
                { "InputMoney-BHBT_BenhHiemNgheo", "100000000" }, { "LuaChonTienBaoHiem", "1" },
                { "InputMoney-BHBT_TV_TTTBVV", "100000000" },
                { "ContractYear", "1,2" }, { "TotalMoney", "7000000,7000000" }
            };
        }

        private static ResponseDataModel Post(NameValueCollection form)
        {
            // Each post uses a fresh signed-in client. The JSON round trip turns whatever object
            // the JsonResult holds into a ResponseDataModel.
            var http = new FakeHttp().SignedIn();
            http.Values.Add(form);
            var result = http.Attach(new IllustrationController()).Actions();
            return JsonConvert.DeserializeObject<ResponseDataModel>(JsonConvert.SerializeObject(result.Data));
        }

        private static void AssertIllustrationStored(IllustrationModel illustration)
        {
            // 7,000,000 is the base fee for 500 million at 30. 1,000,000,000 equals 500 million
            // times 2, the value posted as AdditionalInsuranceMone.
            Assert.Equal(7000000, illustration.Insurance_Feebase);
            Assert.Equal(1000000000, illustration.Insurance_TotalMore);
            Assert.Equal(30, illustration.Insurance_Age);

            var insured = All<InsuranceBeneficiaryModel>(InsuranceBeneficiaryServices.GetAll()).Single(o => o.IllustrationId == illustration.Id);
            Assert.Equal("Trần Minh Khôi", insured.FullName);

            var riders = All<InsuranceMoreIllustrationModel>(InsuranceMoreIllustrationServices.GetAll()).Where(o => o.IllustrationId == illustration.Id);
            // Rider premiums must come back in the order they were posted: critical illness,
            // hospital plan 1 and accident. These are the CalculatorTests figures for age 30.
            Assert.Equal(new decimal[] { 180000, 800000, 150000 }, riders.Select(o => o.TotalMoney).ToArray());

            var plan = All<PlanMoneyModel>(PlanMoneyServices.GetAll()).Where(o => o.IllustrationId == illustration.Id);
            // ContractYear is stored as text, one row for each comma-separated value posted.
            Assert.Equal(new[] { "1", "2" }, plan.Select(o => o.ContractYear).ToArray());
        }

        private static List<T> All<T>(ResponseDataModel response)
        {
            // Every service call that the tests read from must succeed, and Data is then a JSON
            // list of T.
            Assert.Equal("00", response.StatusCode);
            return JsonConvert.DeserializeObject<List<T>>(response.Data);
        }

        private static double Premium(JsonResult result)
        {
            // The assertion fails with the rider's own Message when the calculation reports an
            // error.
            var premium = Assert.IsType<BaoHiemBoTro_Result>(result.Data);
            Assert.False(premium.IsError, premium.Message);
            return premium.Value;
        }
    }
}
