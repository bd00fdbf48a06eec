using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using TelroRia.SDK.Client;
using TelroRia.SDK.Model;

namespace TelroRia.SDK.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ReportHistoryApi : ApiBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportHistoryApi"/> class using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        public ReportHistoryApi(Configuration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Gets the user's stored reports that the user has not been told about 
        /// </summary>
        /// <returns>Task of ReportHistoryNotificationResponse</returns>
        public Task<ReportHistoryNotificationResponse> GetNotificationsAsync()
        {
            return CallAsync<ReportHistoryNotificationResponse>("GetNotifications", "/api/ReportHistory/Notifications", Method.GET, null);
        }

        /// <summary>
        /// Gets the user's stored reports (the feedback history) 
        /// </summary>
        /// <returns>Task of List&lt;ReportHistoryItem&gt;</returns>
        public Task<List<ReportHistoryItem>> GetReportsAsync()
        {
            return CallAsync<List<ReportHistoryItem>>("GetReports", "/api/ReportHistory", Method.GET, null);
        }

        /// <summary>
        /// Marks a stored report as notified to the user 
        /// </summary>
        /// <param name="request">The report</param>
        /// <returns>Task of Object(void)</returns>
        public Task<object> MarkAsNotifiedAsync(ReportHistoryItemRequest request)
        {
            return CallAsync<object>("MarkAsNotified", "/api/ReportHistory/Notified", Method.POST, request);
        }

        /// <summary>
        /// Gets a stored report (its HTML and table of contents)
        /// </summary>
        /// <param name="request">The report</param>
        /// <returns>Task of ReportHistoryItemResponse</returns>
        public Task<ReportHistoryItemResponse> GetReportAsync(ReportHistoryItemRequest request)
        {
            return CallAsync<ReportHistoryItemResponse>("GetReport", "/api/ReportHistory/Report", Method.POST, request);
        }
    }
}
