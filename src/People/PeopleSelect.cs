/*
 * Chain step that does nothing itself and passes control straight on.
 */
using UnityEngine;
namespace People
{
    public class PeopleSelect : PeopleBase
    {
        public override void Enter()
        {
            base.Enter();
            Exit();
        }

    }
}
