/*
 * Chain step that sets every listed GameObject active or inactive according to enableState, then
 * passes control on. Subclasses reorder or narrow the list first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace People
{
    /// <summary>
    /// 多目标逻辑处理
    /// </summary>
    public class PeopleGameObject : PeopleBase
    {
        [ArrayEx]
        public List<GameObject> targets;
        public bool enableState;




        public PeopleGameObject()
        {
            targets = new List<GameObject>();
            // Each entry must be assigned before Enter.
            targets.Add(null);
        }
        public override void Enter()
        {
            base.Enter();

            foreach (var item in targets)
            {
                item.SetActive(enableState);
            }
            Exit();

        }

    }
}
