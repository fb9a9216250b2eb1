/*
 * Byte-sized enum naming four screen corners: upper or lower, left or right.
 */
using UnityEngine;
using UnityEngine.UI;
namespace CodeStage.AdvancedFPSCounter.Labels
{
	public enum LabelAnchor : byte
	{
		UpperLeft,
		UpperRight,
		LowerLeft,
		LowerRight
	}
}
