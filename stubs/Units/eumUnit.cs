// Stand-in for the unit system's unit list (LANNOLOR.Generic.MikeZero): the units the items in
// eumItem are given in. EUMWrapper holds their keys and factors to SI.
namespace LANNOLOR.Generic.MikeZero
{
    public enum eumUnit
    {
        eumUUnitUndefined = 0,
        eumUmeter = 1000,
        eumUkilometer = 1001,
        eumUfeet = 1002,
        eumUm2 = 1100,
        eumUft2 = 1101,
        eumUm3PerSec = 1200,
        eumUft3PerSec = 1201,
        eumUm1d3PerSec = 1300
    }
}
