using System.Configuration;
using System.Threading.Tasks;
using FService.Domain.Entities;
using FSevice.Domain.Entities;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;

namespace FSevice.Infrastructure.CrossCutting
{
    /// <summary>
    /// Asks the API (ApiUrl setting) which datasets the branch must upload and for which range.
    /// </summary>
    public class GetAsyncResponseService
    {
        public async Task<SyncResponseEntity> GetAsyncRequest(SucursalEntity sucursal, string token)
        {
            RestClient client = new RestClient(ConfigurationManager.AppSettings["ApiUrl"]);
            client.Authenticator = new JwtAuthenticator(token);
            RestRequest request = new RestRequest("get_solicitudes", Method.GET);
            request.AddParameter("sucursal", sucursal.Id);
            IRestResponse response = await client.ExecuteAsync(request);
            // A refusal or an empty body gives an answer without data.
            return JsonConvert.DeserializeObject<SyncResponseEntity>(response.Content ?? "") ?? new SyncResponseEntity();
        }
    }
}
