using System;

namespace EApp.Model
{
    /// <summary>
    /// A rider chosen for an illustration: the amount entered, whom it covers and its premium.
    /// </summary>
    public class InsuranceMoreIllustrationModel
    {
        public decimal Id { get; set; }
        public decimal? IllustrationId { get; set; }
        public decimal InputMoney { get; set; }
        public decimal Person { get; set; }
        public decimal TotalMoney { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
