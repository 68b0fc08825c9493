/*
 * Defines an enum with two kinds of API function, bettery and Brightness.
 */
namespace TalvaLio.Droid
{
    enum apifunctypes
    {
        bettery,
        Brightness
    }
}
