/*
 * One option of FormBMHIllustrationModel.CareerGroupModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class CareerGroupModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
