/*
 * Calls the EApp.Services clients directly against the stub API. Their payloads are JSON strings,
 * and each answers a ResponseDataModel whose StatusCode "00" marks success. The tests walk a
 * reference resource through create, list, read, update and delete, and check that a created
 * country lands in the country list only. They also run a buyer record through its numeric id,
 * check the login service and fetch the illustration PDF as base64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EApp.Model;
using EApp.Services;
using Newtonsoft.Json;
using Xunit;

namespace EApp.Tests
{
    [Collection("Stubs")]
    public class ServicesTests
    {
        [Fact]
        public void AReferenceResourceIsListedCreatedReadUpdatedAndDeleted()
        {
            var created = AdditionalInsuranceMoneyServices.Create(JsonConvert.SerializeObject(new AdditionalInsuranceMoneyModel { Name = "Gấp 4 lần", Multiplier = 4 }));
            Assert.Equal("00", created.StatusCode);

            var list = AdditionalInsuranceMoneyServices.GetAll();
            // The new row is found by its name in the list, and the id read there drives Update,
            // GetById and Delete.
            var item = JsonConvert.DeserializeObject<List<AdditionalInsuranceMoneyModel>>(list.Data).Single(o => o.Name == "Gấp 4 lần");
            item.Multiplier = 5;
            Assert.Equal("00", AdditionalInsuranceMoneyServices.Update(JsonConvert.SerializeObject(item)).StatusCode);

            var read = AdditionalInsuranceMoneyServices.GetById(item.Id);
            Assert.Equal("00", read.StatusCode);
            Assert.Equal(5, JsonConvert.DeserializeObject<AdditionalInsuranceMoneyModel>(read.Data).Multiplier);

            Assert.Equal("00", AdditionalInsuranceMoneyServices.Delete(JsonConvert.SerializeObject(item)).StatusCode);
            // After deletion, GetById must answer a status other than "00".
            Assert.NotEqual("00", AdditionalInsuranceMoneyServices.GetById(item.Id).StatusCode);
        }

        [Fact]
        public void ACreatedCountryIsACountry()
        {
            Assert.Equal("00", CountryServices.Create(JsonConvert.SerializeObject(new CountryModel { Name = "Hàn Quốc" })).StatusCode);

            Assert.Contains(JsonConvert.DeserializeObject<List<CountryModel>>(CountryServices.GetAll().Data), o => o.Name == "Hàn Quốc");
            // The marital-status list is checked as well, to show that each service keeps to its
            // own resource.
            Assert.DoesNotContain(JsonConvert.DeserializeObject<List<MarialStatusModel>>(MarialStatusServices.GetAll().Data), o => o.Name == "Hàn Quốc");
        }

        [Fact]
        public void ARecordIsCreatedUpdatedAndDeletedById()
        {
            var created = PersonBuyInsuranceServices.Create(JsonConvert.SerializeObject(new PersonBuyInsuranceModel { FullName = "Lê Văn Cường" }));
            Assert.Equal("00", created.StatusCode);
            // For this resource Create answers the new id in Data, which Update and Delete then
            // use.
            var id = Convert.ToDecimal(created.Data);

            Assert.Equal("00", PersonBuyInsuranceServices.Update(JsonConvert.SerializeObject(new PersonBuyInsuranceModel { Id = id, FullName = "Lê Văn Cương" })).StatusCode);
            Assert.Contains(JsonConvert.DeserializeObject<List<PersonBuyInsuranceModel>>(PersonBuyInsuranceServices.GetAll().Data), o => o.Id == id && o.FullName == "Lê Văn Cương");

            // Delete takes the id as an int here, unlike the JSON body used for the reference
            // resource.
            Assert.Equal("00", PersonBuyInsuranceServices.Delete((int)id).StatusCode);
            Assert.DoesNotContain(JsonConvert.DeserializeObject<List<PersonBuyInsuranceModel>>(PersonBuyInsuranceServices.GetAll().Data), o => o.Id == id);
        }

        [Fact]
        public void TheLoginCheckAcceptsOnlyTheRightPassword()
        {
            var right = UserServices.Login(JsonConvert.SerializeObject(new LoginItem { USERNAME = "agent", PASSWORD = "agent123" }));
            Assert.Equal("00", right.StatusCode);
            var user = JsonConvert.DeserializeObject<LoginItem>(right.Data);
            Assert.Equal("Nguyễn Văn An", user.FULLNAME);
            // The password must not come back in the user that a successful login answers.
            Assert.Null(user.PASSWORD);

            var wrong = UserServices.Login(JsonConvert.SerializeObject(new LoginItem { USERNAME = "agent", PASSWORD = "wrong" }));
            Assert.NotEqual("00", wrong.StatusCode);
            Assert.Null(wrong.Data);
        }

        [Fact]
        public void GetPdfAnswersTheIllustrationPdf()
        {
            var pdf = IllustrationPdfServices.GetPdf();

            Assert.Equal("00", pdf.StatusCode);
            // Data is base64 and, once decoded, must start with the PDF header %PDF.
            Assert.StartsWith("%PDF", Encoding.ASCII.GetString(Convert.FromBase64String(pdf.Data)));
        }
    }
}
