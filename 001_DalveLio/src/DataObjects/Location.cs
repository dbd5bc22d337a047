/*
 * Describes an address for an Office and is reachable from COM only through ILocation. Each of its
 * five string members forwards to the public auto-property of the same name, with no checks or
 * conversions.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    /// <summary>
    /// An Office creates one of these in its constructor, so a Subject's Office.Location is
    /// non-null until someone assigns null.
    /// </summary>
    [ComVisible(true)]
    [Guid("E5ED7F34-07E5-4CD2-B562-894CD8EB5B08")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ILocation))]
    [ProgId("DalveLio.DataObjects.Location")]
    public class Location:ILocation {

        #region ILocation Members

        string ILocation.Address
        {
            get
            {
                return Address;
            }
            set
            {
                Address = value;
            }
        }

        /// <summary>
        /// CAP is kept as a string, so the value is stored exactly as supplied, including any
        /// leading zeros.
        /// </summary>
        string ILocation.CAP
        {
            get
            {
                return CAP;
            }
            set
            {
                CAP = value;
            }
        }

        string ILocation.City
        {
            get
            {
                return City;
            }
            set
            {
                City = value;
            }
        }

        string ILocation.Province
        {
            get
            {
                return Province;
            }
            set
            {
                Province = value;
            }
        }

        /// <summary>
        /// The value is stored as given; nothing here checks its length or its case.
        /// </summary>
        string ILocation.CountryISOCode
        {
            get
            {
                return CountryISOCode;
            }
            set
            {
                CountryISOCode = value;
            }
        }

        #endregion
        public string Address { get; set; }
        public string CAP { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string CountryISOCode { get; set; }

    }
}
