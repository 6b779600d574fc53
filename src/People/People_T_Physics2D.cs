/*
 * Starts the chain after this step on a 2D collision or trigger entry with an object of the chosen
 * tag, up to triggerCountMax times in total.
 */
using UnityEngine;
namespace People
{
    public class People_T_Physics2D : PeopleBase
    {
        public bool CollisionEnter;
        [ConditionHideBool("CollisionEnter",false)]
        public string CollisionTag;

        public bool TriggerEnter;
        [ConditionHideBool("TriggerEnter", false)]
        public string TriggerTag;
       

        public int triggerCountMax = 1;
        int triggerCountCur = 0;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (!CollisionEnter) return;
            if (collision.gameObject.tag != CollisionTag) return;
            if (!CountCompute()) return;


            Enter();
            Exit();
        }
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (!TriggerEnter) return;

            if (collision.tag != TriggerTag) return;
            if (!CountCompute()) return;


            Enter();
            Exit();
        }






        bool CountCompute()
        {
            triggerCountCur++;
            // Both event kinds share one counter. With triggerCountMax 1 the first match passes
            // and later ones are refused, and 0 refuses all.
            if (triggerCountCur > (triggerCountMax)) return false;
            return true;
        }


    }
}
