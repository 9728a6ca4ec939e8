/// <summary>
/// Play modes that EnemyDeathController compares GamePlayMode with.
/// </summary>
public enum Modes {
    Elimination
}
