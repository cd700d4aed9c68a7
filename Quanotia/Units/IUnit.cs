/*
 * A quantity with a settable decimal value, a symbol and a decimal conversion.
 */
namespace Quanotia.Units
{
    public interface IUnit
    {
        decimal Value { get; set; }
        string Symbol { get; }
        decimal AsDecimal();
    }
}
