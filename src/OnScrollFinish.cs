using UnityEngine;
/// <summary>
/// Called when scroll finished.
/// </summary>
public delegate void OnScrollFinish (UIDraggablePanel panel);
