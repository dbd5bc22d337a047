/*
 * Each value joins the version's digits, so 1.2.1 becomes 121. That keeps numeric order matching
 * version order, since 121 is greater than 12.
 */
using System.Runtime.InteropServices;

namespace DalveLio
{
    /// <summary>
    /// Defines SDI format versions, they can be either 1.0, 1.1, 1.2 or 1.2.1
    /// </summary>
    [Guid("9B45838B-A56E-4EC9-A6AA-84E578882566")]
    [ComVisible(true)]
    public enum XmlSdIVersion
	{
		SDI10 = 10,
		SDI11 = 11,
		SDI12= 12,
        SDI121= 121
    }
}
