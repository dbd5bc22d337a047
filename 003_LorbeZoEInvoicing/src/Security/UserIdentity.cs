/*
 * Who calls the platform: the bearer token, the user id and the calling application. Every
 * request reads these into its Authorization, X-User-ID and application headers.
 */
namespace LorbeZo.Security
{
    public class UserIdentity
    {
        public string Token { get; set; }

        public string UserId { get; set; }

        public ApplicationIdentity ApplicationIdentity { get; set; }
    }
}
