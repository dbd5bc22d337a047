/*
 * Holds a currency acronym and the number of decimals used for prices. The COM interface forwards
 * to the same properties, so both routes see the adjusted decimals value.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("004AEDB9-EA03-4F62-B04B-1006451A3580")]
    [ProgId("DalveLio.DataObjects.Currency")]
    [ComDefaultInterface(typeof(ICurrency))]
    public class Currency : ICurrency
    {
        private int priceDecimalsNumber;

        public string Acronym { get; set; }

        public int PriceDecimalsNumber 
        {
            get
            {
                // Only a stored value of 1 is raised to 2; 0, negative values and values of 2 or
                // more are returned as stored. The field keeps the raw value, so after setting 1,
                // both the class and COM read 2.
                if (priceDecimalsNumber > 0 && priceDecimalsNumber < 2)
                    return 2;
                return priceDecimalsNumber;
            }
            set
            {
                priceDecimalsNumber = value;
            }
        }

        #region COM

        string ICurrency.Acronym
        {
            get
            {
                return Acronym;
            }
            set
            {
                Acronym = value;
            }
        }

        int ICurrency.PriceDecimalsNumber
        {
            get
            {
                return PriceDecimalsNumber;
            }
            set
            {
                PriceDecimalsNumber = value;
            }
        }
        #endregion

    }
}
