// Plain stand-in for the Virtual Controls touch stick and button: the host sets them from typed
// input, and the scripts read them.
using UnityEngine;

public class VCButtonBase : MonoBehaviour
{
    public bool Pressed { get; set; }
}

public class VCAnalogJoystickBase : MonoBehaviour
{
    public float AxisX { get; set; }
    public float AxisY { get; set; }
}
