/*
 * One option of FormBMHIllustrationModel.MarialStatusModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class MarialStatusModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
