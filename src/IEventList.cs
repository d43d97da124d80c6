/*
 * Adds no members to IEvent; it only gives event lists their own type.
 */
namespace TorlaNor
{
    public interface IEventList : IEvent
    {

    }
}
