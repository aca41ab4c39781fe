// Stand-in for the Unity engine: the keys the game reads.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape,
        Plus,
        Minus,
        KeypadPlus,
        KeypadMinus,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        F1,
        F2,
        F3,
        F4,
        F5,
        X
    }
}
