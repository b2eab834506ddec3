/// <summary>
/// Adds nothing to bossController and uses its inherited pause, resume and kill.
/// </summary>
public class forestBossController : bossController
{
}
