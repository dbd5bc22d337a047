/*
 * The platform's three base URLs for one environment: B2B read, B2B write and company overview.
 * Each comes from an environment variable when it is set (LORBEZO_TEST_... or
 * LORBEZO_PRODUCTION_... followed by B2B_READ_ENDPOINT, B2B_WRITE_ENDPOINT or
 * COMPANY_OVERVIEW_ENDPOINT), else from the built-in default. The test URLs contain "-test.", which
 * InvoicesReceiver relies on to tell the environments apart.
 */
using System;
using LorbeZo.Security;

namespace LorbeZo.EInvoicing.Plugins.ApiREST
{
    public class BaseB2BEndpoints
    {
        public BaseB2BEndpoints(TargetEnvironmnetType targetEnvironmnetType)
        {
            if (targetEnvironmnetType == TargetEnvironmnetType.Test)
            {
                BaseB2bReadEndpoint = Read("LORBEZO_TEST_B2B_READ_ENDPOINT", "https://b2b-read-test.lorbezo.it");
                BaseB2WriteEndpoint = Read("LORBEZO_TEST_B2B_WRITE_ENDPOINT", "https://b2b-write-test.lorbezo.it");
                BaseCompanyOverviewEndpoint = Read("LORBEZO_TEST_COMPANY_OVERVIEW_ENDPOINT", "https://company-overview-test.lorbezo.it");
            }
            else
            {
                BaseB2bReadEndpoint = Read("LORBEZO_PRODUCTION_B2B_READ_ENDPOINT", "https://b2b-read.lorbezo.it");
                BaseB2WriteEndpoint = Read("LORBEZO_PRODUCTION_B2B_WRITE_ENDPOINT", "https://b2b-write.lorbezo.it");
                BaseCompanyOverviewEndpoint = Read("LORBEZO_PRODUCTION_COMPANY_OVERVIEW_ENDPOINT", "https://company-overview.lorbezo.it");
            }
        }

        public string BaseB2bReadEndpoint { get; private set; }

        public string BaseB2WriteEndpoint { get; private set; }

        public string BaseCompanyOverviewEndpoint { get; private set; }

        private static string Read(string variable, string defaultEndpoint)
        {
            string endpoint = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(endpoint) ? defaultEndpoint : endpoint;
        }
    }
}
