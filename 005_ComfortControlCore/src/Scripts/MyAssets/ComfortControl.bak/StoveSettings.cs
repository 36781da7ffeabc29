using ComfortControl.Facade.DmInterface;
using System.Runtime.CompilerServices;

namespace ComfortControl
{
	public class StoveSettings
	{
		#region members

		StoveKind stovekind;
		ControlKind controlKind;

		int powerLevels;
		bool hasBoost;

		PowerCurve bh;

		#endregion

		#region setter/getter

		public StoveKind Stovekind
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.stovekind = value;
			}
		}
		public ControlKind ControlKind
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.controlKind = value;
			}
		}
		public int PowerLevels
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.powerLevels = value;
			}
		}
		public bool HasBoost
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.hasBoost = value;
			}
		}
		public PowerCurve PowerCurve
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bh = value;
			}
		}

		#endregion

		#region visual studio helper

		[MethodImpl(MethodImplOptions.NoInlining)]
		public StoveSettings()
		{

		}

		#endregion
	}
}
