/*
 * Keeps a process-wide map from support agent name to email address, fetched from the configured
 * agents endpoint. PopulateAgentDictionary must run first; until it does, the lookups return an
 * empty list or an empty string.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using SupportTool.Properties;

namespace SupportTool.Internet
{
    class SupportAgents
    {
        /// <summary>
        /// Static, so every caller shares the last fetched map. It is null until a fetch succeeds
        /// or when the reply was JSON null.
        /// </summary>
        private static Dictionary<string, string> _agentDictionary { get; set; }

        public static void PopulateAgentDictionary()
        {
            var agentPath = Product.Default?.AzureSupportAgentsPath;

            var restClient =
                new RestClient(new Uri(Product.Default?.AzureFuncUri));
            var restRequest = new RestRequest(agentPath, Method.POST);
            // The reply body is parsed as a flat JSON object mapping names to emails. Malformed
            // JSON makes JsonConvert throw, and that is not caught here.
            _agentDictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(restClient.Execute(restRequest)?.Content);
        }

        public static List<Tuple<string, string>> GetAgentNameEmailList()
        {
            var nameEmailList = new List<Tuple<string, string>>();

            if (_agentDictionary == null)
            {
                return nameEmailList;
            }

            foreach (var keyValue in _agentDictionary)
            {
                nameEmailList.Add(new Tuple<string, string>(keyValue.Key, keyValue.Value));
            }

            return nameEmailList;
        }

        public static string GetAgentEmailByName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            var email = string.Empty;
            // A null map leaves email as the empty string. A loaded map without the name resets
            // the out value to null, so an unknown name returns null.
            _agentDictionary?.TryGetValue(name, out email);
            return email;
        }
    }
}
