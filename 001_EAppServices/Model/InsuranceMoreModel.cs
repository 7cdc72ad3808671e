namespace EApp.Model
{
    /// <summary>
    /// A rider. Code names the rider's premium rule, such as BHBT_NamVien.
    /// </summary>
    public class InsuranceMoreModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
