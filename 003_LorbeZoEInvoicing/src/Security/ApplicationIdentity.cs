/*
 * The calling application as the platform sees it: the User-Agent, X-App-Name and X-App-Version
 * headers of every request.
 */
namespace LorbeZo.Security
{
    public class ApplicationIdentity
    {
        public string UserAgent { get; set; }

        public string ApplicationCode { get; set; }

        public string ApplicationVersion { get; set; }
    }
}
