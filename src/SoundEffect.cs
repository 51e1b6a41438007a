/// <summary>
/// One effect of the rack: it takes a stereo frame at a time and leaves it untouched while
/// effectEnabled is false.
/// </summary>
public abstract class SoundEffect {

    public bool effectEnabled;

    public void NextSample(ref float left, ref float right)
    {
        if (effectEnabled) {
            Process(ref left, ref right);
        }
    }

    protected abstract void Process(ref float left, ref float right);
}
