using UnityEngine;

/// <summary>
/// Marker component on the options backdrop; GALBETIASnsMana only holds a reference to it.
/// </summary>
public class OptionBackEnable : MonoBehaviour
{
}
