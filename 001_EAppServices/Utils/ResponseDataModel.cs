namespace EApp.Utils
{
    /// <summary>
    /// A response that carries a payload: the JSON text of a list or record, or the new id of a
    /// created record. A validation answer carries the name of the field that failed.
    /// </summary>
    public class ResponseDataModel : ResponseModel
    {
        public string Data { get; set; }
    }
}
