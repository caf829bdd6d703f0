namespace Brimedor.Style
{
    /// <summary>
    /// A component that applies the current UI style to itself.
    /// </summary>
    public interface IStyled
    {
        void OnStyleChanged();
    }
}
