/*
 * Internal contract for validating, defaulting and converting values, each returned as object.
 */
namespace Evteria.DataTables
{
    internal interface IValidator
    {
        object Validate(object value);
        object DefaultValue();
        object CastedValue(object value);
    }
}
