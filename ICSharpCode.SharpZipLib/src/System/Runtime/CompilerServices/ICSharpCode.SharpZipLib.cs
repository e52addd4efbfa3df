using System.Runtime.CompilerServices;



namespace System.Runtime.CompilerServices
{
	public sealed partial class SuppressIldasmAttribute : Attribute
	{
		/// <summary>
		/// NoInlining keeps this constructor as its own call rather than merged into callers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SuppressIldasmAttribute()
		{
			InitializeInstance(this);
		}

		static partial void InitializeInstance(SuppressIldasmAttribute instance);

		/// <summary>
		/// Returns a fixed answer regardless of state.
		/// </summary>
		internal static bool AlwaysTrue()
		{
			return true;
		}
		internal static bool AlwaysFalse()
		{
			return false;
		}
	}
}
