/*
 * Gives the three kinds of free goods a row can declare, as COM-visible values 1 to 3.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true), Guid("692FCBD6-25C6-4985-8188-17A8C44BEEAA")]
    public enum ComplimentaryGoodsType
    {
        /// <summary>
        /// Numbering from 1 leaves the default 0 outside the set, so a Type never assigned matches
        /// no member.
        /// </summary>
        [DispId(0)]OnlyTaxable = 1, // Solo i corrispettivi soggetti a tassazione (per esempio, se si acquistano due paia di scarpe e le si paga, si riceve gratuitamente un ombrello).
        [DispId(1)]Full = 2, // Tutti i corrispettivi (per esempio, per l’acquisto di un’autovettura si prevede la fornitura gratuita di due gomme da neve).
        [DispId(2)]Free = 3, // Nel caso in cui i corrispettivi siano rappresentati tutti da beni gratuiti (campioni).
    }
}
