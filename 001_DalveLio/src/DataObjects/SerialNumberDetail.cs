/*
 * A code with an optional expiry date, where null means no date was given.
 */
using System;

namespace DalveLio.DataObjects
{
    public class SerialNumberDetail
    {
        public string Code { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }
}
