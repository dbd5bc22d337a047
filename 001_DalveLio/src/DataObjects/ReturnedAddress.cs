/*
 * Carries the address that goods are returned to, exposed to COM only through IReturnedAddress.
 * Each of its six string members forwards to the public auto-property of the same name. There is
 * no constructor, so every field starts null, and nothing checks format or length.
 */
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    /// <summary>
    /// With no class interface, a COM client must go through IReturnedAddress.
    /// Transport.ReturnedAddress is where an instance is attached, and it stays null there until a
    /// client assigns one.
    /// </summary>
    [ComVisible(true)]
    [Guid("906D98E6-96BE-4BFA-B8ED-CC9FEBBBDE26")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IReturnedAddress))]
    [ProgId("DalveLio.DataObjects.ReturnedAddress")]
    public class ReturnedAddress : IReturnedAddress {
        #region IReturnedAddress Members
        string IReturnedAddress.Address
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
        string IReturnedAddress.StreetNumber
        {
            get
            {
                return StreetNumber;
            }
            set
            {
                StreetNumber = value;
            }
        }

        /// <summary>
        /// PostalCode is a string, so any leading zeros the caller supplies are kept as given.
        /// </summary>
        string IReturnedAddress.PostalCode
        {
            get
            {
                return PostalCode;
            }
            set
            {
                PostalCode = value;
            }
        }


        string IReturnedAddress.City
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

        string IReturnedAddress.Province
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


        string IReturnedAddress.Nation
        {
            get
            {
                return Nation;
            }
            set
            {
                Nation = value;
            }
        }
        #endregion
        public string Address { get; set; }
        public string StreetNumber { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Nation { get; set; }
    }
}
