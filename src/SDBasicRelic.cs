using UnityEngine;

/// <summary>
/// Marks the relics a battle hero carries. Their effect is in the stats: addRelicEffect scales
/// them by the percentages the owned relics give.
/// </summary>
public class SDBasicRelic : SDBasicProperty
{
}
