/*
 * Integer codes for IP address validation types, numbered 1 to 4: All, Specific, Range and Regexp.
 */
using System; 

namespace Welberix.DALNENOR.Data.Types
{ 
    /*
     *  Define IP address validation types.
     */
    public class IPAddressValidationType
    { 
        public const int All = 1;
        public const int Specific = 2;
        public const int Range = 3;
        public const int Regexp = 4;
    }
}
