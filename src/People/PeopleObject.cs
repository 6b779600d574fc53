/*
 * Chain step that enables or disables every listed Behaviour according to enableState, then passes
 * control on.
 */
using System.Collections.Generic;
using UnityEngine;
namespace People
{
    /// <summary>
    /// 多目标逻辑处理
    /// </summary>
    public class PeopleObject : PeopleBase
    {
        [ArrayEx]
        public List<Behaviour> targets;
        public bool enableState;




        public PeopleObject()
        {
            targets = new List<Behaviour>();
            // The list starts with one empty slot, and each entry must be assigned before Enter.
            targets.Add(null);
        }
        public override void Enter()
        {
            base.Enter();

            foreach (var item in targets)
            {
                item.enabled = enableState;
            }
            Exit();

        }

    }
}
