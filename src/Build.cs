/*
 * Holds compile-time constants for a build number and its build date string.
 */
namespace SyreDex
{
    internal class Build
    {
        public const int BUILD_NUMBER = 2164;
        public const string BUILD_DATE = "9/19/2014";
    }
}
