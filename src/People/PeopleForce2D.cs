/*
 * Chain step that gives each listed Rigidbody2D an impulse along the up axis of dir, or of its own
 * transform when dir is unset. It can also set each body's angular velocity, then passes control
 * on.
 */
using System.Collections.Generic;
using UnityEngine;
namespace People
{
    public class PeopleForce2D : PeopleBase
    {
        public float force;
        public bool setAngularVelocity;
        [ConditionHideBool("setAngularVelocity",false)]
        public float angularVelocity;
        [Header("there Y axis as dir")]
        public Transform dir;
        [ArrayEx]
        public List<Rigidbody2D> targets ; 


        public PeopleForce2D()
        {
            // The list starts with one empty slot, and each entry must be assigned before Enter
            // runs.
            targets = new List<Rigidbody2D>();
            targets.Add(null);
        }

        public override void Enter()
        {
            base.Enter();
            foreach (var item in targets)
            {
                item.AddForce((dir != null ? dir.up : transform.up) * force, ForceMode2D.Impulse);
                if (setAngularVelocity)
                {
                    item.angularVelocity = this.angularVelocity;
                }
            }
            Exit();
        }
    }
}
