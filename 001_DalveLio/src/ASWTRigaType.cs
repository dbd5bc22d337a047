/*
 * Row kinds with no serialization attributes, numbered from 0 with Descrittiva.
 */
namespace DalveLio
{
    public enum ASWTRigaType
    {
        Descrittiva,

        OmaggioTotale,

        OmaggioImp,

        ScontoMerce,

        Informazioni,

        Anticipo,
    }
}
