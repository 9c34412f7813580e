/// <summary>
/// The four states an AI can take; Level starts its Flust in PATROL.
/// </summary>
public enum AI_State
{
    SLEEP,
    AWARE,
    CHASE,
    PATROL
}
