/// <summary>
/// Named score categories built like the state types: a private constructor, four static instances
/// (None, Offense, Defense, Time) and a ToString that returns the name.
/// </summary>
public sealed class LevelScoreType
{
	private readonly string name;

	private LevelScoreType(string name)
	{
		this.name = name;
	}

	public static readonly LevelScoreType None = new LevelScoreType("None");
	public static readonly LevelScoreType Offense = new LevelScoreType("Offense");
	public static readonly LevelScoreType Defense = new LevelScoreType("Defense");
	public static readonly LevelScoreType Time = new LevelScoreType("Time");

	public override string ToString()
	{
		return name;
	}
}
