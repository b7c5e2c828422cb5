/*
 * Adds token handling to HTTP calls. A request that already carries an Authorization header gets
 * the handler's token under the same scheme. On 401 a new token is fetched by posting the stored
 * booking number and last name, saved to settings and put on the request before it is resent.
 * HttpRequestExceptionEx is a separate exception type that pairs an HTTP status code with
 * HttpRequestException.
 */
using Mobility.Exceptions;
using Mobility.ViewModels.Base;
using Newtonsoft.Json;
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Mobility.Services.RequestProviderService
{
    /// <summary>
    /// Sends requests and, after each 401 Unauthorized reply, fetches a new token from authclient
    /// and resends.
    /// Callers get null, not the failed response or an exception.
    /// </summary>
    public class AuthenticatedHttpClientHandler : HttpClientHandler
    {
        private readonly string token;
        /// <summary>
        /// Resolved when the handler is constructed, so ViewModelLocator must be able to supply the
        /// settings service by then.
        /// </summary>
        private readonly Mobility.Settings.ISettingsService SettingsService = ViewModelLocator.Resolve<Settings.ISettingsService>();
        public AuthenticatedHttpClientHandler(string token)
        {
            // Only the passed token is kept; the token held in settings is not read here.
            this.token = token ?? throw new ArgumentNullException("token");
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, System.Threading.CancellationToken cancellationToken)
        {
            try
            {

                var auth = request.Headers.Authorization;
                if (auth != null)
                {
                    // Requests without an Authorization header are sent without one; only the
                    // token part is replaced and the scheme is kept.
                    request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(auth.Scheme, token);
                }

                HttpResponseMessage response;
                // The loop ends on a successful response, on a failure other than 401 Unauthorized,
                // or when the token call itself fails.
                do
                {
                    response = await base.SendAsync(request, cancellationToken);
                    // Equivalent to stopping on any status other than 401.
                    if (response.IsSuccessStatusCode || response.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        break;
                    }
                    else
                    {
                        using (var client = new HttpClient())
                        {
                            // The identity is a pipe-joined string; booking 1234 and last name
                            // Smith give "|1234|Smith".
                            var loginInput = new Models.LoginInputModel { EmailId = string.Format("|{0}|{1}", SettingsService.LoginBookingNumber, SettingsService.LoginLastName) };

                            var authRequest = new HttpRequestMessage
                            {
                                Method = HttpMethod.Post,
                                RequestUri = new Uri(TravellerAppConfig.Instance.APIUrl + "/api/Authentication/authclient"),
                                Content = new StringContent(JsonConvert.SerializeObject(loginInput), System.Text.Encoding.UTF8, "application/json"),
                            };


                            // A separate HttpClient is used, so the token call does not pass
                            // through this handler's retry loop.
                            var authResult = await client.SendAsync(authRequest);
                            if (authResult.IsSuccessStatusCode)
                            {
                                var authresponseString = await authResult.Content.ReadAsStringAsync();
                                var authresponse = JsonConvert.DeserializeObject<Models.LoginResponseModel>(authresponseString);
                                // The new token is persisted and set on this request only; the
                                // readonly token field keeps its constructor value for later
                                // requests through this handler.
                                SettingsService.AuthAccessToken = authresponse.ApiToken;
                                request.Headers.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue(auth.Scheme, authresponse.ApiToken);
                            }
                            else
                            {
                                break;
                            }
                        }

                    }
                } while (response.IsSuccessStatusCode == false);
                // Reached on success, on a non-401 failure, or after the token call fails; the
                // last two return null.
                return response.IsSuccessStatusCode ? response : null;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
        }

    }

    public class HttpRequestExceptionEx : HttpRequestException
    {
        public HttpStatusCode HttpCode { get; }
        public HttpRequestExceptionEx(HttpStatusCode code) : this(code, null, null) { }
        public HttpRequestExceptionEx(HttpStatusCode code, string message) : this(code, message, null) { }
        /// <summary>
        /// The other constructors chain here, passing null for message and inner when they are not
        /// given.
        /// </summary>
        public HttpRequestExceptionEx(HttpStatusCode code, string message, Exception inner) : base(message, inner) { HttpCode = code; }
    }
}
