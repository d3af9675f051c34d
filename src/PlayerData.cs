/// <summary>
/// Plain holder for a player's name, health, speed and strength, with no checks on any value.
/// Create returns a fresh instance holding the defaults: a null name and 0 for each number.
/// </summary>
public class PlayerData {
	#region instance variables
    protected string _gameName;
    protected float _health;
    protected float _speed;
    protected float _strength;
	#endregion
    #region Constructor
    public PlayerData() {
    }
    #endregion
    #region properties
    public string gameName {
        get { return _gameName; }
        set {	_gameName = value; }
    }
    public float health {
        get { return _health; }
        set {	_health = value; }
    }
    public float speed {
        get { return _speed; }
        set {	_speed = value; }
    }
    public float strength {
        get { return _strength; }
        set {	_strength = value; }
    }
    #endregion
    #region methodsStatic
    public static PlayerData Create() {
        PlayerData data = new PlayerData();
        return data;
    }
    #endregion
}
