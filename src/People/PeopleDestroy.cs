/*
 * Chain step that destroys the listed objects, or its own GameObject when the list is empty or its
 * first entry is unset, then passes control on.
 */
using System;
using UnityEngine;

namespace People
{
    public class PeopleDestroy : PeopleBase
    {

        [SerializeField]
        [ArrayEx]
        UnityEngine.Object[] targets = new UnityEngine.Object[1];
        public bool Immediate;
        public override void Enter()
        {
            base.Enter();
            if (targets.Length == 0 || targets[0] == null)
            {
                // The fallback replaces the field, so later runs keep targeting this GameObject.
                targets = new UnityEngine.Object[1];
                targets[0] = gameObject;
            }
            foreach (var item in targets)
            {

                if (!Immediate)
                {
                    Destroy(item);
                }
                else
                {
                    DestroyImmediate(item);
                }
            }
            Exit();
        }

      
    }
}
