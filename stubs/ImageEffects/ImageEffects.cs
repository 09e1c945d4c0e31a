// Stand-in for the camera image effects and 2D light packages (MobileBloomC, Vignetting, Light2D): plain components holding the values the scripts set; nothing is drawn.
using UnityEngine;

public class MobileBloomC : MonoBehaviour
{
    public float intensity;
}

public class Vignetting : MonoBehaviour
{
    public float chromaticAberration;
    public float blur;
    public float blurSpread;
}

public class Light2D : MonoBehaviour
{
}
