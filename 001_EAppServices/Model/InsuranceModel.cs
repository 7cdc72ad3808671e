/*
 * One option of FormBMHIllustrationModel.InsuranceModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class InsuranceModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
