/// <summary>
/// A service the ServiceSelector lists, with a ready flag it can flip.
/// </summary>
public interface IService
{
    string Name { get; }

    bool IsReady { get; set; }
}
