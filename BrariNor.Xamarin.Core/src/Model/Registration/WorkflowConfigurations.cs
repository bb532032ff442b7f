/*
 * Workflow settings from the registration JSON: a terms-of-condition page and a list of webview
 * page entries. Each entry holds id, name, link and return-page strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BrariNor.Xamarin.Core.Model.Registration
{
    public class WorkflowConfigurations
    {
        [JsonProperty("termOfCondition")]
        public TermOfCondition TermOfCondition { get; set; }

        /// <summary>
        /// The list is null when "webviewPages" is absent from the JSON.
        /// </summary>
        [JsonProperty("webviewPages")]
        public List<WorkflowWebviewPages> WebviewPages { get; set; }
    }

    public class WorkflowWebviewPages
    {
        [JsonProperty("pageId")]
        public string PageId { get; set; }

        [JsonProperty("pageName")]
        public string PageName { get; set; }

        [JsonProperty("pageLink")]
        public string PageLink { get; set; }

        /// <summary>
        /// This is a plain string kept as received, with no lookup or validation here.
        /// </summary>
        [JsonProperty("returnPage")]
        public string ReturnPage { get; set; }
    }
}
