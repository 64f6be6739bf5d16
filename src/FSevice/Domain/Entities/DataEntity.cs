// Data part of the API get response
namespace FSevice.Domain.Entities
{
    /// <summary>
    /// Which datasets the API wants and for which range.
    /// </summary>
    public class DataEntity
    {
        public RequestEntity solicitudes { get; set; }
        public StartEntity dates { get; set; }
    }
}
