// Stand-in for the on-screen joystick's input manager (CnControls): it reads the engine stand-in's
// named input axes, which the host sets.
namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) { return UnityEngine.Input.GetAxis(axisName); }
    }
}
