/*
 * Again each member name, such as L1 or ZO, is the literal XML text, so members must not be
 * renamed.
 */
namespace DalveLio
{
    [System.SerializableAttribute()]
    public enum CausalePagamentoType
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

        L1,

        M1,

        M2,

        O1,

        V1,

        ZO,
    }
}
