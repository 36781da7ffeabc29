/*
 * Declares an empty class whose only constructor does nothing.
 */
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	class MatCalc
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public MatCalc()
		{
		}
	}
}
