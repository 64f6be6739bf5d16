using System.Linq;

// Response model from API get
namespace FSevice.Domain.Entities
{
    /// <summary>
    /// Envelope of the API answer; only data is read by MigrateData.
    /// </summary>
    public class SyncResponseEntity
    {
       public string msg { get; set; }
        public string status { get; set; }
        public DataEntity data { get; set; }
    }
}
