/// <summary>
/// Contract for types that take a string identifier through SetId.
/// </summary>
public interface IPartialEnum
{
    void SetId(string id);
}
