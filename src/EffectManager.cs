using UnityEngine;
using System.Collections;

/// <summary>
/// 技能特效预设上的组件: 特效生成后经过 delay 秒命中一次, 通知技能掉血(hurtEvent).
/// </summary>
public class EffectManager : MonoBehaviour
{
	public event EventWithNoArgs hurtEvent;

	// 特效从出现到命中的时间
	public float delay = 0.3f;

	void Start()
	{
		StartCoroutine(delayHurt());
	}

	IEnumerator delayHurt()
	{
		yield return new WaitForSeconds(delay);

		if (hurtEvent != null)
		{
			hurtEvent();
		}
	}
}
