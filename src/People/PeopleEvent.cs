/*
 * A step that, when entered, invokes its assigned UnityEvent listeners and then exits at once.
 */
using UnityEngine;
using UnityEngine.Events;
namespace People
{
    public class PeopleEvent : PeopleBase
    {
        public UnityEvent events;

        public override void Enter()
        {
            base.Enter();
            events.Invoke();
            Exit();
        }
    }
}
