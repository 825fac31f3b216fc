/*
 * The states a screen passes through: coming on, shown, going off and hidden under another screen.
 */
namespace Transformer
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
