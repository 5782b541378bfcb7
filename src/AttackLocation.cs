/// <summary>
/// 攻击方式
/// </summary>


public enum AttackLocation 
{
		/// <summary>
		/// Values rise from front at 0 to back at 2, so comparing them orders positions front to
		/// back.
		/// </summary>
		front = 0,
		center = 1,
		back = 2,
};
