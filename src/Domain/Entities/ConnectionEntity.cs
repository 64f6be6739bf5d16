namespace FService.Domain.Entities
{
    /// <summary>
    /// How to reach the branch's POS database: Type "SQL Server" uses Host, DatabaseName, User and
    /// Password; any other type is Visual FoxPro, read from Dir.
    /// </summary>
    public class ConnectionEntity
    {
        public string Type { get; set; }
        public string Dir { get; set; }
        public string Host { get; set; }
        public string DatabaseName { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }
}
