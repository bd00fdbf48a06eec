/*
 * Signs each request by computing HMAC-SHA256 over the first request-body parameter's string value
 * and sending the Base64 result in an X-SIG header; PritenoApiFactory attaches it to the auth
 * API's REST client.
 */
using RestSharp;
using RestSharp.Authenticators;

using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BrideDor.PritenoService
{
    class HmacAuthenticator : IAuthenticator
    {
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            var authPostParameter = request.Parameters
                .FirstOrDefault(p => p.Type == ParameterType.RequestBody);

            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes("HMAC_SECRET_PLACEHOLDER")))
            {
                var hash = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(authPostParameter.Value as string)));
                request.AddHeader("X-SIG", hash);
            }
        }
    }
}
