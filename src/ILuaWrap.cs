/// <summary>
/// Implementers do all their registration in one parameterless Register call.
/// </summary>
public interface ILuaWrap
{
    void Register();
}
