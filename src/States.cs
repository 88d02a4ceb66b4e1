/// <summary>
/// The Yurei's states: Idle waits, Roam walks to a room, Chase follows the player, Attack hits.
/// </summary>
public enum States
{
    Idle,
    Roam,
    Chase,
    Attack
}
