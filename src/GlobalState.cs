/*
 * Static progress shared across scenes: how many warp zones have fired and which ones.
 */
using UnityEngine;
public class GlobalState : MonoBehaviour {
	public static int triggered = 0;
	/// <summary>
	/// Indexed by WarpZone.warpzone, so only indices 0 to 3 exist.
	/// </summary>
	public static int[] triggeredPart = { 0, 0, 0, 0};
	
	
	public static void Reset() {
		triggered = 0;
		triggeredPart[0] = 0;
		triggeredPart[1] = 0;
		triggeredPart[2] = 0;
		triggeredPart[3] = 0;
	}
}
