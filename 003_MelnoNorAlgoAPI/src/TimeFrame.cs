/*
 * Empty type; AlgoScript stores an instance but reads no members from it.
 */
namespace MelnoNor.Algo.API
{
    public class TimeFrame
    {
    }
}
