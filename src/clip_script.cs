/// <summary>
/// The G36C's magazine: clip_script_556's magazine and its clip flag.
/// </summary>
public class clip_script : clip_script_556 {
}
