/*
 * Wraps a single Location. The constructor creates it so callers can fill in fields straight away,
 * and the public property and IOffice.Location both read and write the same reference.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    [ComVisible(true)]
    [Guid("1C26DC41-092B-40C3-AD43-AB5E28EAA938")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOffice))]
    [ProgId("DalveLio.DataObjects.Office")]
    public class Office:IOffice
    {
        public Office(){
            Location = new Location();
        }
        public Location Location { get; set; }
        #region IOffice Members
        Location IOffice.Location {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }
        #endregion
    }
}
