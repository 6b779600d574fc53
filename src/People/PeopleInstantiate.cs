/*
 * Chain step that creates one copy of each listed prefab. For each copy it can reparent it, move
 * it to pos, reset its local scale and activate it, before passing control on.
 */
using UnityEngine;
namespace People
{
    public class PeopleInstantiate : PeopleBase
    {
        public bool localScaleToOne;//没有mesh会导致不显示
        public bool active;
        public bool setParent;
        [ConditionHideBool("setParent", false)]
        public Transform parent;

        public bool setPos;
        [ConditionHideBool("setPos", false)]
        public Transform pos;
         
        [ArrayEx]
        public GameObject[] prefabs = new GameObject[1];

        public override void Enter()
        {
            base.Enter();

            foreach (var item in prefabs)
            {
                var ins = Object.Instantiate(item);

               
                if (setParent)
                    ins.transform.SetParent(parent);

                if (setPos)
                    ins.transform.position = pos.position;

                // Scale is reset after reparenting, so the copy ends at scale one relative to its
                // new parent.
                if (localScaleToOne)
                    ins.transform.localScale = Vector3.one;

                if (active)
                    ins.SetActive(true);
            }
            Exit();
        }
    }
}
