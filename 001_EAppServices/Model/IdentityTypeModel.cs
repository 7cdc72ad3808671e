/*
 * One option of FormBMHIllustrationModel.IdentityTypeModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class IdentityTypeModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
