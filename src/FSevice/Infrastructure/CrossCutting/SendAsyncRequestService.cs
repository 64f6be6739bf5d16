/*
 * Sends one dataset as JSON to an endpoint under the ApiUrl setting, using the stored bearer
 * token. A failed response is only written to the log, so the caller gets no sign of it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Dynamic;
using System.Threading.Tasks;
using FService.Domain.Entities;
using FService.Domain.Utils;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;

namespace FSevice.Infrastructure.CrossCutting
{
    /// <summary>
    /// Posts one dataset to the API as {"sucursal": id, "label": rows}.
    /// </summary>
    public class SendAsyncRequestService
    {
        public async Task SendAsyncPostRequest(string endpoint, List<ExpandoObject> data, string label, SucursalEntity sucursal, PropertiesEntity properties)
        {
            RestClient client = new RestClient(ConfigurationManager.AppSettings["ApiUrl"]);
            client.Authenticator = new JwtAuthenticator(properties.Token);
            RestRequest request = new RestRequest(endpoint, Method.POST);
            // The label becomes the dataset's key. For example, label "almacenes" for branch 7
            // gives {"sucursal":7,"almacenes":[...]}.
            string body = JsonConvert.SerializeObject(new Dictionary<string, object> { { "sucursal", sucursal.Id }, { label, data } });
            request.AddParameter("application/json", body, ParameterType.RequestBody);
            IRestResponse response = await client.ExecuteAsync(request);
            // Nothing is retried or thrown. The log line records the endpoint, the numeric status
            // code and RestSharp's error message.
            if (!response.IsSuccessful)
            {
                new Log().Error("Error al enviar " + endpoint + " - " + (int)response.StatusCode + " " + response.ErrorMessage);
            }
        }
    }
}
