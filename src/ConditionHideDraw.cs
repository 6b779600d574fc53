/*
 * Holds sample inspector data: a MonoBehaviour with a custom serializable object, two int fields
 * tagged with ExampleAttribute text and an int array. The file also defines that attribute, which
 * only stores its string, and the empty serializable class.
 */
using System;
using UnityEngine;

/// <summary>
/// 调试期间，一些不确定的参数结果
/// </summary>
public class EditorFunc : MonoBehaviour
{
    public ExampleProp propCustom;

    [Example("TryUse[ExampleAttribute1]")]
    public int exampleValue =2;
    [Example("TryUse[ExampleAttribute2]")]
    public int exampleValue2 = 2;
    public int[] rList;
    
}
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Property | AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class ExampleAttribute : PropertyAttribute
{
    public string info;
    public ExampleAttribute(string input)
    {
        info = input;
    }
}
[Serializable]
public class ExampleProp
{
}
