/*
 * Option enums for charts and reports: chart kind, value format, legend and title alignment, label
 * style and a two-value TPDIC, plus a left/right AH_Position in the Componentes namespace.
 */
namespace System.Landix
{
    public enum ChartTypes
    {   Pie
        ,Bar
        ,Line
        
    }

    public enum ValueFormat
    {
        Currency
        ,Number
        ,Percentual
    }

    public enum AlignLegenda
    {
        alTop
        ,alButtom
        ,alLeft
        ,alRight
    }

    public enum AlignTitle
    {
        alLeft
       ,alRight
       ,alCenter
    }

    public enum Style
    {
         Serie_Label
        ,Serie_Value
    }

    public enum TPDIC
    {
        PDA
        ,MW
    }
}

namespace Componentes
{
    public enum AH_Position
    {
        Left
        ,Right
    }
}
