// Replacement for HeavyDutyInspector's inspector attributes: they only describe the inspector, nothing happens at run time.
using System;

namespace HeavyDutyInspector
{
	/// <summary>
	/// Colours a ComplexHeader can use.
	/// </summary>
	public enum ColorEnum
	{
		Blue,
		Green,
		Magenta,
		Red,
		White,
		Yellow
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class CommentAttribute : Attribute
	{
		/// <summary>
		/// The arguments are dropped here and no field keeps them, whereas HeavyDutyInspector's
		/// attribute stores the comment and its type for its inspector drawer to show.
		/// </summary>
		public CommentAttribute(string comment)
		{
		}

		public CommentAttribute(string comment, CommentType messageType)
		{
		}

		public CommentAttribute(string comment, CommentType messageType, int order)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ComplexHeaderAttribute : Attribute
	{
		public ComplexHeaderAttribute(string text, Style style, Alignment textAlignment, ColorEnum textColor, ColorEnum backgroundColor)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideConditionalAttribute : Attribute
	{
		public HideConditionalAttribute(bool isPropertyOrField, string conditionMemberName, string comment)
		{
		}

		public HideConditionalAttribute(bool isPropertyOrField, string conditionMemberName, string comment, CommentType commentType, bool displayComment)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableArrayAttribute : Attribute
	{
		public ReorderableArrayAttribute()
		{
		}

		public ReorderableArrayAttribute(bool useDefaultComponentDrawer)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class ReorderableListAttribute : Attribute
	{
		public ReorderableListAttribute()
		{
		}
	}
}
