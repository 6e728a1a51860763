/// <summary>
/// Uses BaseMonsterAIController behaviour unchanged; ReleaseSelf only forwards to the base class.
/// </summary>
public class DefaultMonsterAIController : BaseMonsterAIController
{
	public override void ReleaseSelf()
	{
		base.ReleaseSelf();
	}
}
