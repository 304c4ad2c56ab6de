/*
 * Contract through which columns check, default and convert cell values.
 */
namespace SelneNex
{
    internal interface IValidator
    {
        object Validate(object value);
        object DefaultValue();
        object CastedValue(object value);
    }
}
