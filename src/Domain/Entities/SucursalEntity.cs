namespace FService.Domain.Entities
{
    /// <summary>
    /// Local branch as read from the local database; only a Configured value of "true" lets
    /// MigrateData upload anything.
    /// </summary>
    public class SucursalEntity
    {
        public int Id { get; set; }
        public string Configured { get; set; }
        public ConnectionEntity Connection { get; set; }
    }
}
