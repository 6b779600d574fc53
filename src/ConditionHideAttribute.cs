/*
 * Attribute types that attach to a field a condition referring to another member by name, plus an
 * invert flag and optional info text. The subclasses add the condition's details: a bool member
 * name, an enum member name and value, an object member name, or one parameter with a check
 * string. The constructors only store these values. AdsNormalUI, for example, marks
 * bannerFreshDelta with ConditionHideBool("banner", false).
 */
using System;
using UnityEngine;

/// <summary>
/// 如果是可显示物理，则标记对应信息
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
public class ConditionHideAttributeBase: PropertyAttribute
{
    public string info;
    public bool invert;
    /// <summary>
    /// Subclasses pass info and invert here, and info defaults to null in every subclass
    /// constructor.
    /// </summary>
    public ConditionHideAttributeBase(string info,bool invert)
    {
        this.info = info;
        this.invert = invert;
    }
}

public class ConditionHideBoolAttribute : ConditionHideAttributeBase
{
    public string boolConditionName;
    /// <summary>
    /// boolConditionName holds a member name as a string, such as "banner".
    /// </summary>
    public ConditionHideBoolAttribute(string boolConditionName, bool invert = false, string info = null)
     : base(info, invert)
    {
        this.boolConditionName = boolConditionName;
    }
}
public class ConditionHideEnumAttribute : ConditionHideAttributeBase
{
    public string enumConditionName;
    public string enumConditionValue;
    /// <summary>
    /// Both the enum member name and the value to match are kept as strings.
    /// </summary>
    public ConditionHideEnumAttribute(string enumConditionName, string enumConditionValue, bool invert = false, string info = null)
     : base(info, invert)
    {
        this.enumConditionName = enumConditionName;
        this.enumConditionValue = enumConditionValue;
    }
}

public class ConditionHideObjectAttribute : ConditionHideAttributeBase
{
    public string objectConditionName;
    public ConditionHideObjectAttribute(string objectConditionName, bool invert = false, string info = null)
     : base(info, invert)
    {
        this.objectConditionName = objectConditionName;
    }
}

/// <summary>
/// 单参大小比较
/// </summary>
public class ConditionHide1ParaAttribute : ConditionHideAttributeBase
{
    public string para1;
    public string check;
    public ConditionHide1ParaAttribute(string Float_Int_Para1,string check, bool invert = false, string info = null)
     : base(info, invert)
    {
        para1 = Float_Int_Para1;
        this.check = check;
    }
}
