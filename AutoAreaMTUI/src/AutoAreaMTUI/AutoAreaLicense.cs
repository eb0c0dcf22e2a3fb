/*
 * Declares the AutoAreaLicense class, which has no members.
 */
namespace AutoAreaMTUI
{
    public class AutoAreaLicense
    {
    }
}
