/*
 * Lists standalone activation, standalone deactivation and floating activation requests with fixed
 * values 0 to 2, each labelled by a Description attribute.
 */
using System.ComponentModel;

namespace EVREDOR.COM.PL.Models
{
    public enum RequestType
    {
        [Description("Standalone activation request.")]
        ACTIVATION_STANDALONE = 0,
        [Description("Standalone deactivation request.")]
        DEACTIVATION_STANDALONE = 1,
        [Description("Floating activation request.")]
        ACTIVATION_FLOATING = 2
    }

}
