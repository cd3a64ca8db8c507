// Stand-in of NodeCanvas (ParadoxNotion.Design): the attributes that list a task in the graph editor.
using System;

namespace ParadoxNotion.Design
{
	[AttributeUsage(AttributeTargets.Class)]
	public class CategoryAttribute : Attribute
	{
		public readonly string category;

		public CategoryAttribute(string s)
		{
			category = s;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DescriptionAttribute : Attribute
	{
		public readonly string description;

		public DescriptionAttribute(string s)
		{
			description = s;
		}
	}
}
