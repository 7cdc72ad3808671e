/*
 * One option of FormBMHIllustrationModel.CountryModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class CountryModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
