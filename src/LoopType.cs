/// <summary>
/// Two repeat modes, loop and pingPong, valued zero and one.
/// </summary>
public enum LoopType
{
	loop,
	pingPong
}
