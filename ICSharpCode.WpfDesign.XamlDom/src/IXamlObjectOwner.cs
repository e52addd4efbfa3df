namespace ICSharpCode.WpfDesign.XamlDom {
	/// <summary>
	/// Represents an object that owns a XamlObject, e.g. XamlPropertyValue.
	/// </summary>
	public interface IXamlObjectOwner
	{
		/// <summary>
		/// Gets/Sets the XamlObject owned by this owner.
		/// </summary>
		XamlObject XamlObject { get; set; }
	} 
}
