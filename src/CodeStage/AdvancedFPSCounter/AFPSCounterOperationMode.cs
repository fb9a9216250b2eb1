/*
 * Defines three byte-sized operating states: disabled, background and normal.
 */
using CodeStage.AdvancedFPSCounter.Labels;
using UnityEngine;
namespace CodeStage.AdvancedFPSCounter
{
    public enum AFPSCounterOperationMode : byte
    {
        Disabled,
        Background,
        Normal
    }
}
