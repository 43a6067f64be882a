/*
 * Stand-ins for the Colorful camera effects that the scripts use: the base class and the fields
 * the scripts set. Nothing is rendered.
 */
using UnityEngine;

public class CC_Base : MonoBehaviour
{
    protected Material material = new Material();
    protected bool IsLinear { get { return false; } }
}

public class CC_AnalogTV : CC_Base
{
    public float noiseIntensity;
    public float scanlinesIntensity;
    public int scanlinesCount = 768;
    public float scanlinesOffset;
}

public class CC_HueSaturationValue : CC_Base
{
    public float value;
}

public class CC_Grayscale : CC_Base
{
    public float amount = 1f;
}

public class CC_Vibrance : CC_Base { }
