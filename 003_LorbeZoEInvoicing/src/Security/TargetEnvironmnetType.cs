/*
 * The platform environment whose endpoints BaseB2BEndpoints gives.
 */
namespace LorbeZo.Security
{
    public enum TargetEnvironmnetType
    {
        Test,
        Production
    }
}
