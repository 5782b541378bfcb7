/*
 * Holds one frame rectangle as unsigned 16-bit position and size values.
 */
using UnityEngine;

namespace Xft{
	public struct EanFrame{
	
		public ushort X,Y;
		public ushort Width,Height;
	}
}
