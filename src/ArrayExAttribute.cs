using System;
using UnityEngine;
/// <summary>
/// 数组和列表扩展
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class ArrayExAttribute : PropertyAttribute
{
}
