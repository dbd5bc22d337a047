/*
 * Describes the free goods on a row by code, description and a ComplimentaryGoodsType value from 1
 * to 3.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("DDBD47AD-9452-4DD4-B3F9-FE4E6586C16B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IComplimentaryGoods
    {
        string Code { get; set; }

        /// <summary>
        /// Tipo
        /// </summary>
        ComplimentaryGoodsType Type { get; set; }

        string Description { get; set; }
    }

}
