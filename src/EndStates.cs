/// <summary>
/// The end ghost's states: Start waits, Go walks to the camera, Attack hits.
/// </summary>
public enum EndStates
{
    Start,
    Go,
    Attack
}
