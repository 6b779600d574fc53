namespace PlistCS
{
	/// <summary>
	/// The type of Plist.
	/// </summary>
	public enum plistType
	{
		/// <summary>
		/// Automatically detects whether the source file is a XML or Binary plist.
		/// </summary>
		Auto,

		/// <summary>
		/// Binary Property List (more compact representation, suited for programs).
		/// </summary>
		Binary,
		
		/// <summary>
		/// XML Property List (plain text).
		/// </summary>
		Xml
	}
}
