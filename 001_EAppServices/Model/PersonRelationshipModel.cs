/*
 * One option of FormBMHIllustrationModel.PersonRelationshipModels: an Id with its Name.
 */
namespace EApp.Model
{
    public class PersonRelationshipModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
