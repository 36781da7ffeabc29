/*
 * Keeps all Duromatic comfort behaviour and only replaces the list of advertised name prefixes.
 */
using BrileRia.Communication.DuromaticComfort;
using System.Collections.Generic;

namespace BrileRia.Communication {
	public class HotPanComfortManager : DuromaticComfortManager {
		public HotPanComfortManager(IDuromaticComfortManagerDelegate managerDelegate) : base(managerDelegate) { }

		public override List<string> DeviceNamePrefixes =>
			new List<string> { "Prod_V3_KR_HOTPAN_", "Prod_V2_KR_HOTPAN_", "x2_V1_KR_HOTPAN_", "KR_HOTPAN_" };
	}
}
