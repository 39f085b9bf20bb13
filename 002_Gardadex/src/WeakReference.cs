using System;
namespace Gardadex
{
	/// <summary>
	/// Inside namespace Gardadex this hides System.WeakReference&lt;T&gt; for unqualified uses.
	/// </summary>
	class WeakReference<T>
	{
		public WeakReference()
		{
		}
	}
}
