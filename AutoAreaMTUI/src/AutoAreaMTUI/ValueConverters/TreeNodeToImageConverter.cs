/*
 * Declares the TreeNodeToImageConverter class, which has no members.
 */
namespace AutoAreaMTUI.ValueConverters
{
    public class TreeNodeToImageConverter
    {
    }
}
