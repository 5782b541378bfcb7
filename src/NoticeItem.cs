/*
 * Scrolls one notice label leftward from the right edge of the bar and destroys its own object
 * when done; nothing moves until startRoll is called.
 */
using UnityEngine;

/// <summary>
/// 滚动公告的一条: 从公告栏右边滚到左边, 滚完自己销毁.
/// </summary>
public class NoticeItem : MonoBehaviour
{
	public UILabel labelNotice;
	// 公告栏的宽度
	public float panelWidth = 600f;
	// 每个字的宽度
	public float charWidth = 24f;
	// 每秒滚动的距离
	public float speed = 100f;

	bool isRolling = false;
	float rollingTime = 0f;

	// 开始滚动, 返回滚完需要的时间
	public float startRoll(string pText)
	{
		labelNotice.text = pText;
		transform.localPosition = new Vector3(panelWidth / 2f, 0f, 0f);

		// The label travels the bar width plus the text width, so 10 characters take (600 + 10 *
		// 24) / 100 = 8.4 seconds.
		rollingTime = (panelWidth + pText.Length * charWidth) / speed;
		isRolling = true;
		return rollingTime;
	}

	void Update()
	{
		if (!isRolling)
		{
			return;
		}

		transform.localPosition += new Vector3(-speed * Time.deltaTime, 0f, 0f);
		rollingTime -= Time.deltaTime;
		if (rollingTime <= 0f)
		{
			isRolling = false;
			Destroy(gameObject);
		}
	}
}
