using System;

/// <summary>
/// The group a logic node is listed under in the node editor, e.g. "Zombie/WuduanBoss1".
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class CategoryAttribute : Attribute
{
	public readonly string category;

	public CategoryAttribute(string s)
	{
		category = s;
	}
}
