/// <summary>
/// The G36C's round count: the shared count and counter of bullets_s556.
/// </summary>
public class bulletSS : bullets_s556 {
}
