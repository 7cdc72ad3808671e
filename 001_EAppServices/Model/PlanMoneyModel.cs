using System;

namespace EApp.Model
{
    /// <summary>
    /// A planned payment of an illustration in one contract year.
    /// </summary>
    public class PlanMoneyModel
    {
        public decimal Id { get; set; }
        public decimal? IllustrationId { get; set; }
        public string ContractYear { get; set; }
        public decimal TotalMoney { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
