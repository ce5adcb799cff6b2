// Stand-in for CnControls (on-screen joystick plugin): the joystick axes, read from the engine stand-in's Input.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
    }
}
