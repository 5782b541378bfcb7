using UnityEngine;

/// <summary>
/// 拖动条的值发生改变时调用
/// </summary>
public delegate void OnScrollBarValueChange (float pValue);
