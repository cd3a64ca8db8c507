/// <summary>
/// How an AbsTween run turns back. No_Reverse: from → to. Mirror: from → to → from along the same curve. Target:
/// from → to in the first half, then to → from. The TwoFuction kinds switch to the reverse easing function past
/// halfway.
/// </summary>
public enum ReverseType
{
	No_Reverse,
	Mirror_Reverse,
	Mirror_Reverse_TwoFuction,
	Target_Reverse,
	Target_Reverse_TwoFuction,
}
