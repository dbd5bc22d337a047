/*
 * Dual COM interface for the invoice sender, with contact, tax and registration data as flat
 * string properties and two settable sub-objects, Office and REAEnrollment, that callers can
 * replace.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
    [ComVisible(true)]
    [Guid("7F03C876-7F4E-459F-A5BD-CFC183DCB2D4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISender
    {
        string AdministrationReference { get; set; }
        string CountryISOCode { get; set; }
        string VatTaxId { get; set; }
        string FiscalCode { get; set; }
        string CompanyName { get; set; }
        string Name { get; set; }
        string Surname { get; set; }
        string PhoneNumber { get; set; }
        string Fax { get; set; }
        string Email { get; set; }
        string ProfessionalRegisterEnrolmentNumber { get; set; }
        /// <summary>
        /// The enrolment date is a non-nullable DateTime, so it cannot be left empty.
        /// </summary>
        DateTime ProfessionalRegisterEnrolmentDate { get; set; }
        string FiscalRegime { get; set; }
        Office Office { get; set; }
        REAEnrollment REAEnrollment { get; set; }
    }
}
