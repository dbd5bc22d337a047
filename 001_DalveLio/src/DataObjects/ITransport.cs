/*
 * Declares the dual COM interface for a document's transport data: goods, vehicle, reason, item
 * count, weights, start date and carrier.
 */
using System;
using System.Runtime.InteropServices;

namespace DalveLio.DataObjects
{
  [Guid("DDEE838C-E9C6-4173-B1EB-BA4839AFF7AC")]
  [ComVisible(true)]
  [InterfaceType(ComInterfaceType.InterfaceIsDual)]
  public interface ITransport
  {
    string GoodsDescription { get; set; }

    string Vehicle { get; set; }

    string Reason { get; set; }

    int ItemsNumber { get; set; }
    
    string UnitOfMeasurement { get; set; }

    /// <summary>
    /// Weights cross COM as Currency, so they keep at most four decimal places.
    /// </summary>
    decimal GrossWeights
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }

    decimal NetWeights
    {
      [return: MarshalAs(UnmanagedType.Currency)]
      get;
      [param: MarshalAs(UnmanagedType.Currency)]
      set;
    }
    
    /// <summary>
    /// By default a DateTime crosses COM as an automation DATE.
    /// </summary>
    DateTime StartDate { get; set; }

    Carrier Carrier { get; set; }
  }
}
