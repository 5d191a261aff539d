/// <summary>
/// Shared values of the UI scripts. MoveType is the order of UI_Move's switch.
/// </summary>
public class baseValue
{
	public enum MoveType { To, PingPong, Loop, From }
}
