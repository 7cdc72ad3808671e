namespace EApp.Model
{
    /// <summary>
    /// A choice of additional sum insured: Multiplier times the base sum insured, posted by the
    /// illustration form as AdditionalInsuranceMone.
    /// </summary>
    public class AdditionalInsuranceMoneyModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Multiplier { get; set; }
    }
}
