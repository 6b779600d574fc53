/*
 * Chain step that spawns count copies of a prefab at setPosOrSelf, or at its own position, spread
 * evenly over during seconds, then passes control on. Each copy can be parented to p or to its own
 * transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PeopleCreater : People.PeopleBase
{
    public GameObject prefabs;
    public float during;
    public bool realTime;
    public int count;

    public bool setParent = true;
    [ConditionHideBool("setParent",false)]
    public Transform p;
    public Transform setPosOrSelf;
    public override void Enter()
    {
        base.Enter();
        StartCoroutine(process());
    }

    IEnumerator process()
    {
        Transform tTarget = p != null ? p : transform;

        // Spawns are spaced so the first and last are during apart; count 5 with during 2 gives
        // 0.5 s. A wait also follows the last spawn, and count 0 goes straight to Exit.
        float delta = count > 1 ? during / (count - 1) : 0f;
      


        for (int i = 0; i < count; i++)
        {
            var ins = Instantiate(prefabs);

            if(setParent)ins.transform.SetParent(tTarget);

            ins.transform.position = setPosOrSelf != null ?
                setPosOrSelf.position : transform.position;


            ins.transform.localScale = prefabs.transform.localScale;
            ins.SetActive(true);
            if (!realTime)
                yield return new WaitForSeconds(delta);
            else
                yield return new WaitForSecondsRealtime(delta);
        }

        Exit();

    }

   

}
