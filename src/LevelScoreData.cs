/// <summary>
/// Plain record of one level's offense, defense and time scores.
/// </summary>
public class LevelScoreData
{
	public int level;
	public float offenseScore;
	public float defenseScore;
	public float timeScore;
}
