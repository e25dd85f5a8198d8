/// <summary>
/// Contract for objects given an integer state, answering with a bool.
/// </summary>
public interface Destabilizee
{
    bool SetState(int state);
}
