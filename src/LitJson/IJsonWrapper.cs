namespace LitJson
{
	/// <summary>
	/// Structural conditions checked against the writer's current context.
	/// </summary>
	internal enum Condition
	{
		InArray,
		InObject,
		NotAProperty,
		Property,
		Value
	}

    // Used internally as a cache for object's properties data
	internal struct PropertyMetadata
	{
		public System.Reflection.MemberInfo Info;
		/// <summary>
		/// True when Info is a field, false when it is a property.
		/// </summary>
		public bool                         IsField;
		public System.Type                  Type;
	}
}
