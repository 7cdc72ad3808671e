/*
 * One option of FormBMHIllustrationModel.InterestModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class BMHInterestModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
