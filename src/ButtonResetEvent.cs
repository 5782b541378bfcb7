using UnityEngine;

/// <summary>
/// Called when the button is reset.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Message1")]
public delegate void ButtonResetEvent();
