namespace FService.Domain.Entities
{
    /// <summary>
    /// Global properties of the local database; Token is the API's bearer token.
    /// </summary>
    public class PropertiesEntity
    {
        public string Token { get; set; }
    }
}
