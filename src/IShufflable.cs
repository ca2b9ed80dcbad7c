/// <summary>
/// Requires one method, IsShufflable, that returns a bool for each implementer.
/// </summary>
public interface IShufflable
{
    bool IsShufflable();
}
