/// <summary>
/// Boss component that adds nothing to bossController, so it behaves exactly like one.
/// </summary>
public class hangarBoss : bossController
{
}
