/*
 * The two states an animation can be in: playing or paused.
 */
namespace MelnoNor.Trading.Components.WPF.Common
{
    public enum AnimationMode { Play, Pause }
}
