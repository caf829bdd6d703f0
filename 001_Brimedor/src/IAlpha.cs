/// <summary>
/// Something whose opacity can be read and faded.
/// </summary>
public interface IAlpha
{
    float Alpha { get; set; }
}
