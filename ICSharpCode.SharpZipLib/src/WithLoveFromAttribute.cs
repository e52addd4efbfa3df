using System;

/// <summary>
/// Marker attribute only; attaching it changes no runtime behaviour.
/// </summary>
internal class WithLoveFromAttribute : Attribute {
	/// <summary>
	/// The name argument is accepted but never stored or exposed.
	/// </summary>
	public WithLoveFromAttribute(string name) {
	}
}
