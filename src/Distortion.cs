/// <summary>
/// Declared by EffectRack, which builds none.
/// </summary>
public class Distortion {
}
