using UnityEngine;

namespace HeavyDutyInspector
{
	/// <summary>
	/// Defines where to search for the resource when a AssetLinkAttribute has a relative path.
	/// </summary>
	public enum PathOptions
	{
		/// <summary>
		/// The path is relative to the Assets/ folder.
		/// </summary>
		RelativeToAssets,
		
		/// <summary>
		/// The path is relative to the Assets/Resources folder.
		/// </summary>
		RelativeToResources,
		
		/// <summary>
		/// The path is a filename only. You'll be able to search it in all the folders of your project.
		/// </summary>
		FilenameOnly
	}

	/// <summary>
	/// Defines the type of a comment/header display : error, info, warning, ... This enum controlls the icon that is displayed within the comments.
	/// </summary>
	public enum CommentType
	{
		/// <summary>
		/// Members are alphabetical, so None is 2, not 0, and a default field gets Error.
		/// </summary>
		Error,
		Info,
		None,
		Warning
	}

	/// <summary>
	/// Defines the style of an header display.
	/// </summary>
	public enum Style
	{
		/// <summary>
		/// Box is 0, so an unset field defaults to it.
		/// </summary>
		Box,
		Line
	}

	/// <summary>
	/// The alignment of an header display.
	/// </summary>
	public enum Alignment
	{
		/// <summary>
		/// Left is 0, so it is the default alignment.
		/// </summary>
		Left,
		Center,
		Right
	}

}
