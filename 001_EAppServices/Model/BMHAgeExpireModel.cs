/*
 * One option of FormBMHIllustrationModel.AgeExpireModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class BMHAgeExpireModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
