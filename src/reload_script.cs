/// <summary>
/// The G36C's cocking handle: reload_script_556's handle and its OnceReloaded flag.
/// </summary>
public class reload_script : reload_script_556 {
}
