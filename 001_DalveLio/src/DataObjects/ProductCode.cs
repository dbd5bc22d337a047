/*
 * A plain type and value pair with no logic of its own.
 */
namespace DalveLio.DataObjects
{
    public class ProductCode
    {
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
