// Stand-in for Control Freak 2, the touch-input package: where no touch control is bound, it hands
// on to Unity's own input.
namespace ControlFreak2
{
    public static class CF2Input
    {
        public static bool GetButton(string buttonName) => UnityEngine.Input.GetButton(buttonName);
    }
}
