/*
 * Chain step that passes control on with probability passChance, about half the time at 0.5, and
 * otherwise ends the chain here.
 */
using System;
using UnityEngine;

public class PeopleBreaker : People.PeopleBase
{
    /// <summary>
    /// 通过到下一个节点的几率
    /// </summary>
    [Range(0f, 1f)]
    public float passChance = 0.5f;
    public override void Enter()
    {
        base.Enter();
        if (UnityEngine.Random.Range(0f, 1f) < passChance)
        {
            Exit();
        }

    }
}
