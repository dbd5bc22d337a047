/*
 * Records business register enrolment details for a Sender and exposes them to COM through
 * IREAEnrollment. Every member forwards to the public auto-property of the same name.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects {
    [ComVisible(true)]
    [Guid("0876E91E-803B-4439-A968-8DB7D42B91CA")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IREAEnrollment))]
    [ProgId("DalveLio.DataObjects.REAEnrollment")]
    public class REAEnrollment : IREAEnrollment {

        #region IREAEnrollment Members

        /// <summary>
        /// Office here is a plain string and has no link to the Office class that a Subject holds.
        /// </summary>
        string IREAEnrollment.Office
        {
            get
            {
                return this.Office;
            }
            set
            {
                this.Office = value;
            }
        }

        string IREAEnrollment.REANumber
        {
            get
            {
                return REANumber;
            }
            set
            {
                REANumber = value;
            }
        }

        /// <summary>
        /// Marshalled to COM as Currency, a 64-bit integer scaled by 10,000. For example, a paid-up
        /// capital of 1500.25 crosses as 15002500. Only four decimal places are carried, and values
        /// beyond roughly 922 trillion cannot be converted.
        /// </summary>
        decimal IREAEnrollment.PaidUpCapital
        {
            [return: MarshalAs(UnmanagedType.Currency)]
            get
            {
                return PaidUpCapital;
            }
            [param: MarshalAs(UnmanagedType.Currency)]
            set
            {
                PaidUpCapital = value;
            }
        }

        string IREAEnrollment.LiquidationState
        {
            get
            {
                return LiquidationState;
            }
            set
            {
                LiquidationState = value;
            }
        }

        string IREAEnrollment.Shareholder
        {
            get
            {
                return Shareholder;
            }
            set
            {
                Shareholder = value;
            }
        }
        #endregion
        public string Office { get; set; }
        public string REANumber { get; set; }
        public decimal PaidUpCapital { get; set; }
        public string LiquidationState { get; set; }
        public string Shareholder { get; set; }
    }
}
