/// <summary>
/// Requires a readable and writable current MicroState of the same type argument T.
/// </summary>
public interface IMicroState<T>
{
    MicroState<T> CurState { get; set; }
}
