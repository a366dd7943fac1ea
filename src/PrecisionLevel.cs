/// <summary>
/// One precision level of the level set: the target's distance, the rounds given, the score
/// required, and the time limit when useTimer is set.
/// </summary>
public struct PrecisionLevel
{
    public int targetDistance;
    public int numberOfAmmo;
    public int reqScore;
    public bool useTimer;
    public int time;
    public float breathMultiplier;
}
