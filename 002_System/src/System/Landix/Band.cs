/*
 * Holds one ppBandBaseRunTime reference, set by the constructor and read or replaced through
 * BandBase.
 */
namespace System.Landix
{
    public class Band
    {
        ppBandBaseRunTime _ppbase;

        public ppBandBaseRunTime BandBase
        {
            get { return _ppbase; }
            set { _ppbase = value; }
        }

        public Band(ppBandBaseRunTime ppbandbase)
        {
            _ppbase = ppbandbase;
        }
    }
}
