/*
 * Aggregate kinds chosen by ppDBCalc's TipoCalculo, numbered 0 to 3.
 */
namespace System.Landix
{
    public enum DcCalc
    {
        dcCount = 0,
        dcSum = 1,
        dcMax = 2,
        dcMin = 3
    }
}
