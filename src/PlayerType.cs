/// <summary>
/// Two fixed player kinds whose ToString gives "localPlayer" or "npc"; the private constructor
/// allows no others.
/// </summary>
public sealed class PlayerType {
    private readonly string name;
    
    private PlayerType(string name) {
        this.name = name;
    }
	#region singletonsStatic
	public static readonly PlayerType LOCAL_PLAYER = new PlayerType("localPlayer");
	public static readonly PlayerType NPC = new PlayerType("npc");
	#endregion
    public override string ToString() {
        return name;
    }
}
