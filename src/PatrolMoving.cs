using UnityEngine;

/// <summary>
/// 巡逻移动: 在起点的 minOffset 与 maxOffset 之间(沿 x 方向)来回移动.
/// </summary>
public class PatrolMoving : MonoBehaviour
{
	public float minOffset = -10;
	public float maxOffset = 10;
	public float speed = 10;

	bool isPatrolling = false;
	Vector3 startPosition;
	float offset = 0f;
	// 1 向 maxOffset 移动, -1 向 minOffset 移动
	int direction = 1;

	public void startPatrol()
	{
		startPosition = transform.localPosition;
		offset = 0f;
		direction = 1;
		isPatrolling = true;
	}

	void Update()
	{
		if (!isPatrolling)
		{
			return;
		}

		offset += direction * speed * Time.deltaTime;
		if (offset >= maxOffset)
		{
			offset = maxOffset;
			direction = -1;
		}
		else if (offset <= minOffset)
		{
			offset = minOffset;
			direction = 1;
		}
		transform.localPosition = startPosition + new Vector3(offset, 0f, 0f);
	}
}
