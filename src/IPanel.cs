/// <summary>
/// Contract for panels that are set up with Init, then shown or hidden.
/// </summary>
interface IPanel
{
    void Init();
    void Show();
    void Hide();  
}
