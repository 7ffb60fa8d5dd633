using System;

namespace Welberix.DALNENOR.Core
{
    /// <summary>
    /// Checks the product's registration code. No registration code and no key to validate one
    /// are installed with this build, so the check refuses with its reason.
    /// </summary>
    public class RegCodeMgr
    {
        /// <summary>
        /// "" when the registration code is valid, else the reason it is not.
        /// </summary>
        public string checkRegCode()
        {
            return "No valid registration code is installed.";
        }
    }
}
