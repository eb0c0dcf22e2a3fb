/*
 * Declares an empty class that holds no state or behaviour.
 */
namespace ELLERIA.AUA.Core
{
    public class UpdateEvents
    {
    }
}
