/*
 * Groups the stove description: stove kind, control kind, number of power levels, a boost flag and
 * a power curve. Each setter stores its value as given, with no validation. Until a property is
 * set, it keeps its type's default value.
 */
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

		/// <summary>
		/// Backing field for the PowerCurve property.
		/// </summary>
		PowerCurve bh;

		#endregion

		#region setter/getter

		public StoveKind Stovekind
		{
			get { return stovekind; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.stovekind = value;
			}
		}
		public ControlKind ControlKind
		{
			get { return controlKind; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.controlKind = value;
			}
		}
		public int PowerLevels
		{
			get { return powerLevels; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.powerLevels = value;
			}
		}
		public bool HasBoost
		{
			get { return hasBoost; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.hasBoost = value;
			}
		}
		public PowerCurve PowerCurve
		{
			get { return bh; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.bh = value;
			}
		}

		#endregion

		#region visual studio helper

		/// <summary>
		/// The parameterless constructor sets nothing, so a new instance holds only defaults until
		/// its properties are assigned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StoveSettings()
		{

		}

		#endregion
	}
}
