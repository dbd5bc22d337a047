/*
 * Each member name is written to XML exactly as declared, with no attribute overrides, so a code
 * missing from this list cannot be read back from a file.
 */
namespace DalveLio
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    public enum CausalePagamentoType12
    {
        A,

        B,

        C,

        D,

        E,

        G,

        H,

        I,

        L,

        M,

        N,

        O,

        P,

        Q,

        R,

        S,

        T,

        U,

        V,

        W,

        X,

        Y,

        Z,

        L1,

        M1,

        O1,

        V1,
    }
}
